/*
 * Holds resource paths for debug prefabs, built on a shared folder prefix.
 */
using UnityEngine;

public class DebugID
{
    static string PATH = "Prefabs/Debugs/";

    public static string GAME_DEBUG = PATH + "GameDebugLayer";

}
