/*
 * Loads a level's JSON config and keeps it for star lookups; load before querying stars.
 */
using UnityEngine;
using Assets.Scripts.GDK;

namespace Assets.Scripts.GDK
{
    public class EnemyBoxModule : gdk_base_Imodule
    {
        LevelData curGameCfg ;
        public LevelData loadGameConfigJson(int level)
        {
            string dataStr = "Level/Level_" + level.ToString() + "_cfg.json";
            return curGameCfg = gdk_game_manager.loadJsonS<LevelData>(dataStr);
        }

        public int getStarLevel(int starIndex)
        {
            return curGameCfg.Star[starIndex-1];
        }

        /// <summary>
        /// Returns the highest star whose threshold the score meets: thresholds [100, 200, 300] and
        /// score 250 give 2.
        /// </summary>
        public int getStar(int score)
        {
            for(int i = 2;i>=0;i--)
            {
                if(score >= curGameCfg.Star[i])
                {
                    return i+1;
                }
            }
                return 0;
        }

    }
}
