/*
 * String ids for the game enter, fail and pass events.
 */
using UnityEngine;

public class BillsID
{
    public static string BILL_GAME_ENTER = "20000";
    public static string BILL_GAME_FAILED = "20001";
    public static string BILL_GAME_PASS = "20002";
}
