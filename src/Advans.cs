/*
 * Holds the string ad IDs used by AdvansBoxMoudle. SHOPPLAY, YULANADDBALL, FUHUOGAME, SIGNDOUBLE
 * and STOREPLAY skip PlayAD's pacing checks, and GAMEBANNER names the banner.
 */
using UnityEngine;

public class Advans
{
    public Advans() { }
    public static string SHOPPLAY = "300010";
    public static string YULANADDBALL = "300011";
    public static string FUHUOGAME = "300012";
    public static string SIGNDOUBLE = "300013";
    public static string STOREPLAY= "300014";


    public static string XPSIGN = "300020";
    public static string XPGGNEXT = "300021";
    public static string XPGGBACK = "300022";
    public static string XPGGREPLAY = "300023";
    public static string XPSBREPLAY = "300024";
    public static string XPSBBACK= "300025";
    public static string XPZTBACK = "300026";
    public static string XPZTREPLAY = "300027";
    public static string SHOWBACK5 = "300028";

    public static string GAMEBANNER = "300030";
}
