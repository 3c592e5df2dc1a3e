/*
 * Carries one hit request: effect type, grid row, column and position.
 */
using UnityEngine;

public class EnemyData
{
    public int type;
    public int row;
    public int col;
    public Vector3 pos;
    
}
