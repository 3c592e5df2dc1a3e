using System.Collections.Generic;
using Assets.Scripts.GDK;

/// <summary>
/// Tool stock of the five play buttons, kept in GameData.tools as a JSON list of counts indexed by
/// btnIndex.
/// </summary>
public class GameSceneModule : gdk_base_Imodule
{
    /// <summary>
    /// Reward type of each button index. Button n (quake, +10 balls, line, double damage, irons)
    /// shows icon dj_(n+1), and the rewards show dj_2 for type 3, dj_1 for 4, dj_5 for 5, dj_3 for
    /// 6 and dj_4 for 7.
    /// </summary>
    public static int[] rewardTypes = { 4, 3, 6, 7, 5 };

    private List<int> getTools()
    {
        if (string.IsNullOrEmpty(GameData.tools))
            return new List<int> { 0, 0, 0, 0, 0 };
        return SimpleJson.SimpleJson.DeserializeObject<List<int>>(GameData.tools);
    }

    private void setTools(List<int> tools)
    {
        GameData.tools = SimpleJson.SimpleJson.SerializeObject(tools);
    }

    /// <summary>
    /// Null when the button has no tool left.
    /// </summary>
    public ToolsData getToolsNum(int btnIndex)
    {
        int num = getTools()[btnIndex];
        if (num == 0)
            return null;
        ToolsData data = new ToolsData();
        data.num = num;
        return data;
    }

    public void OnUseTool(int btnIndex)
    {
        List<int> tools = getTools();
        tools[btnIndex]--;
        setTools(tools);
    }

    /// <summary>
    /// Type 2 is coins; types 3 to 7 are tools.
    /// </summary>
    public void OnGainTools(int rewardType, int rewardCount)
    {
        if (rewardType == 2)
        {
            GameManager.addCoin(rewardCount);
            return;
        }
        List<int> tools = getTools();
        tools[System.Array.IndexOf(rewardTypes, rewardType)] += rewardCount;
        setTools(tools);
    }
}
