using UnityEngine;

/// <summary>
/// Flag on a pickup block, set once a ball has touched it, so the grid drops the block.
/// </summary>
public class TiggerBox : MonoBehaviour
{
    public bool isTrigger;
}
