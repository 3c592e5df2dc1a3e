/*
 * Serializable record of a sign-in day number with its reward type and amount.
 */
using UnityEngine;

[System.Serializable]
public class DayModel
{
    public int Day;
    public int rewardType;
    public int rewardCount;
}
