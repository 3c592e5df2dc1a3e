using UnityEngine;

/// <summary>
/// No behavior of its own; the methods have empty bodies.
/// </summary>
public class BigBall : MonoBehaviour {
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
