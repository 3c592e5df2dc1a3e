using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// Score of the level being played: one point per destroyed brick, cleared when a level starts.
/// </summary>
public class ScoreBoxModule : gdk_base_Imodule
{
    private int score = 0;

    public ScoreBoxModule()
    {
        // The module lives for the whole run, so these listeners are never removed.
        gdk_game_manager.AddEventListener(EventID.GAME_SCORE_ADD, OnScoreAdd);
        gdk_game_manager.AddEventListener<int>(EventID.GAME_PLAY_START, OnPlayStart);
    }

    void OnScoreAdd()
    {
        score++;
    }

    void OnPlayStart(int level)
    {
        score = 0;
    }

    /// <summary>
    /// Stars (0 to 3) the score earns against the loaded level's thresholds, as text.
    /// </summary>
    public string getStarLevel()
    {
        return ModuleManger.Module<EnemyBoxModule>().getStar(score).ToString();
    }
}
