/*
 * Destroys this object once the number in its child Text falls below 1, checking the text every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Enemy : MonoBehaviour {

	Text number;
	void Start () {
       number = GetComponentInChildren<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Convert.ToInt32 throws if the text is not a valid integer.
        if (Convert.ToInt32(number.text)<1)
        {
            Destroy(gameObject);
        }
	}
}
