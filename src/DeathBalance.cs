using UnityEngine;

/// <summary>
/// Attached behaviour with empty Start and Update.
/// </summary>
public class DeathBalance : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
