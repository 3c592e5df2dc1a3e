/*
 * Serializable container holding two arrays of sign-in day records.
 */
using UnityEngine;

[System.Serializable]
public class DaysListModel
{
    public DayModel[] list;
    public DayModel[] list2;
}
