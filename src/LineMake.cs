/*
 * Toggles the vertical and horizontal guide objects together on each click; the flag flips even
 * when either object is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineMake : MonoBehaviour
{
    public GameObject v;
    public GameObject h;
    public bool bShow = true;
    public void OnClick()
    {
        
        
        bShow = !bShow;
        if (v && h)
        {
            v.SetActive(bShow);
            h.SetActive(bShow);
        }
    }
}
