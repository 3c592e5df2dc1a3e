using UnityEngine;

/// <summary>
/// Holds the parent object of every pooled instance, kept across scene loads.
/// </summary>
public class PoolPlayer
{
    static PoolPlayer instance;
    GameObject root;

    public static PoolPlayer Instance
    {
        get
        {
            if (instance == null)
                instance = new PoolPlayer();
            return instance;
        }
    }

    /// <summary>
    /// Creates the root once; a second boot keeps the first one.
    /// </summary>
    public void OnStart()
    {
        if (root == null)
        {
            root = new GameObject("PoolPlayer");
            Object.DontDestroyOnLoad(root);
        }
    }

    public Transform GetObj()
    {
        return root.transform;
    }
}
