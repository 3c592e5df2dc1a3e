/*
 * Loads the level config for GameData.index on Start and instantiates every stage entry directly
 * under this object, with no pooling and no grid record. Type 1 and type 3 entries get their
 * number on itemMake and ZhangAiWu. LoadbyJson is a separate loader that reads the config file
 * from disk into loadLevelData.
 */
using Assets.Scripts.GDK;
using System.IO;
using UnityEngine;

//管理创建怪物
public class Enemys : MonoBehaviour
{
    public LevelData loadLevelData;
    // Start is called before the first frame update
    void Start()
    {
        loadLevelData = loadGameConfigJson(GameData.index);
        if(loadLevelData != null)
        {
            foreach (var item in loadLevelData.Stage)
            {
                string strpath = "Prefabs/Type"+ item.type +"/type_" + item.type + "_" +item.typeID;
                GameObject enemy = gdk_game_manager.loadPrefab(strpath);
                if (enemy)
                {
                    // ID 1 gives id 0, y 14, x 1 and position (-315, 882), using 63-unit spacing.
                    int id = item.ID - 1;
                    int y = 14 - id/11;
                    float x = id % 11 + 1;
                    enemy.transform.SetParent(gameObject.transform);
                    float fx = (-6 + x) * 63;
                    enemy.GetComponent<RectTransform>().localPosition = new Vector3(fx, y * 63, 0);
                    if (item.type == 1 ||item.type == 3)
                    {
                        enemy.GetComponent<itemMake>().setNum(item.num);
                        enemy.GetComponent<ZhangAiWu>().setNum(item.num);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads from a path relative to the process working directory and returns quietly when the
    /// file is missing; an empty file leaves loadLevelData unchanged.
    /// </summary>
    public void LoadbyJson(int level)
    {
        string strPath = "Level_" + level.ToString() + "_cfg.json";
        if (!File.Exists(strPath))
            return;
        StreamReader sr = new StreamReader(strPath);
        if (sr != null)
        {
            string strjson = sr.ReadToEnd(); // 读取文件中的所有行的内容
            if (strjson.Length > 0)
            {
                loadLevelData = JsonUtility.FromJson<LevelData>(strjson);
            }
        }
        sr.Close();
    }
    /// <summary>
    /// 加载GameConfig
    /// </summary>
    public LevelData loadGameConfigJson(int level)
    {
        string dataStr = "Level_" + level.ToString() + "_cfg.json";
        return gdk_game_manager.loadJsonS<LevelData>(dataStr);
    }
}
