/*
 * Holds Resources paths of the guide prefabs, each built from one shared folder prefix.
 */
using UnityEngine;

public class GuideID {
    /// <summary>
    /// Declared first because static initialisers run in textual order, so a path declared above it
    /// would miss the prefix.
    /// </summary>
    private static string PATH = "Prefabs/Guides/";
    public static string SELECT = PATH + "SelectGuide";
    public static string SHUFFLE = PATH + "ShuffleGuide";
    public static string COIN_BONUS = PATH + "CoinBonusGuide";
    public static string ADD_BONUS = PATH + "AddBonusGuide";
    public static string SKILL_TWO = PATH + "SkillTwoGuide";
    public static string SKILL_THREE = PATH + "SkillThreeGuide";
    public static string ALERT = PATH + "GuideAlert";
}
