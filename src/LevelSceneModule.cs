/*
 * Answers level questions from GameData: whether a level is in the configured colour-level list
 * and how many stars it has earned. OnLevelStar records a result; star records are kept as a JSON
 * list of LevelNoteModel in the GameData.levelNote string.
 */
using Assets.Scripts.GDK;
using LitJson;
using System.Collections.Generic;

public class LevelSceneModule : gdk_base_Imodule
{
    public bool isColorLevel(int level)
    {
        // Linear scan that returns true on the first equal entry.
        List<int> colorLevels = GameData.gameConfig.splitLenArray;
        for (int i = 0; i < colorLevels.Count; i++)
        {
            if (colorLevels[i] == level)
            {
                return true;
            }
        }
        return false;
    }

    public int GetLevelStars(int level)
    {
        if (GameData.levelNote == null || GameData.levelNote == string.Empty)
        {
            return 0;
        }
        // The JSON string is parsed on every call; the first record for the level wins, and 0
        // means the notes are empty or hold no record for it.
        List<LevelNoteModel> levelNotes = SimpleJson.SimpleJson.DeserializeObject<List<LevelNoteModel>>(GameData.levelNote);
        for (int i = 0; i < levelNotes.Count; i++)
        {
            if (levelNotes[i].index == level)
            {
                return levelNotes[i].stars;
            }
        }
        return 0;
    }

    // 每通过一关
    public void OnLevelStar(int level, int stars)
    {
        bool bFound = false;
        List<LevelNoteModel> levelNotes = new List<LevelNoteModel>();
        if (GameData.levelNote != null && GameData.levelNote != string.Empty)
        {
            levelNotes = SimpleJson.SimpleJson.DeserializeObject<List<LevelNoteModel>>(GameData.levelNote);
        }
        // Every record with this index is overwritten, even by fewer stars than before; a new
        // record is appended only when none matched, and the whole list is then serialized again.
        for (int i = 0; i < levelNotes.Count; i++)
        {
            if (levelNotes[i].index == level)
            {
                levelNotes[i].stars = stars;
                bFound = true;
            }
        }

        if (bFound == false)
        {
            LevelNoteModel model = new LevelNoteModel();
            model.index = level;
            model.stars = stars;

            levelNotes.Add(model);
        }
 
        GameData.levelNote = SimpleJson.SimpleJson.SerializeObject(levelNotes);
    }
}
