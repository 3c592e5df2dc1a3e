/*
 * Broadcasts an EnemyData of type 3 at this object's grid row and column from EnemyArray on
 * GAME_DAOJU_SHEXIAN.
 */
using UnityEngine;
using Assets.Scripts.GDK;
using DG.Tweening;

public class Bomb : gdk_base_UI
{
    bool haveBomb;
    public void OnBomb()
    {
        // Guards so a single component broadcasts only once.
        if (!haveBomb)
        {
            haveBomb = true;
            int col = gameObject.GetComponent<EnemyArray>().getCol();
            int row = gameObject.GetComponent<EnemyArray>().getRow();
            EnemyData enemy = new EnemyData();
            enemy.type = 3;
            enemy.row = row;
            enemy.col = col;
            gdk_game_manager.DispachEvent<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, enemy);
        }
    }
}
