/*
 * Stores a grid column, a row and a target position for one element. It offers getters,
 * same-column and same-row checks, and a setter that changes only the target position.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.GDK;

public class EnemyArray : gdk_base_UI
{ 
    int col;
    int row;
    Vector2 aimPos;

    /// <summary>
    /// Sets the column, the row and the target position together, while SetAimPos changes only the
    /// position.
    /// </summary>
    public void setDate(int icol,int irow,Vector2 pos)
    {
        col = icol;
        row = irow;
        aimPos = pos;
    }

    public int getCol()
    {
        return col;
    }

    public int getRow()
    {
        return row;
    }

    public bool isSameCol(int icol)
    {
        return col == icol;
    }

    public bool isSameRow(int iRow)
    {
        return row == iRow;
    }

    public void SetAimPos(Vector2 pos)
    {
        aimPos = pos;
    }

    public Vector2 GetAimPos()
    {
        return aimPos;
    }

}
