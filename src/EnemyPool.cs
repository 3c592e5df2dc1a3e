/*
 * Keeps inactive GameObjects in per-name lists, plus a cache of loaded prefabs keyed the same way.
 * GetObj hands out a pooled instance or instantiates one from the cached or freshly loaded prefab,
 * and RecycleObj deactivates an object and files it under its current name. An object's name must
 * therefore equal the key it was fetched with for it to return to the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GDK;
using GDK;

//将我们创建出来的对象统一管理起来
public class EnemyPool
{
    static EnemyPool instance;
    // 对象池容器
    Dictionary<string,List<GameObject>> pool;
    Dictionary<string,GameObject> prefabs;
    EnemyPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// Created on first call and shared afterwards.
    /// </summary>
    public static EnemyPool GetInstance()
    {
        if(instance == null)
            instance = new EnemyPool();
        return instance;
    }

    public int GetObjCount(string objName)
    {
        if(pool.ContainsKey(objName))
            return pool[objName].Count;
        return 0;
    }

    /// <summary>
    /// Prefabs are cached by objName, so a later call with the same name but another path reuses
    /// the first prefab.
    /// </summary>
    public void CreateObj(int num,string objName, string pathName,Transform poolParent)
    {
        GameObject loadObj = null;
        if(prefabs.ContainsKey(objName))
        {
            loadObj = prefabs[objName];
        }
        else
        {
            loadObj = Resources.Load(pathName) as GameObject;
            prefabs.Add(objName,loadObj);
        }
        for (int i = 0; i < num; i++)
        {
            GameObject obj = GameObject.Instantiate(loadObj);
            obj.transform.parent = poolParent;
            obj.name = objName;
            obj.SetActive(false);
            if(pool.ContainsKey(objName))
            {
                pool[objName].Add(obj);
            }
            else
            {
                pool.Add(obj.name,new List<GameObject>(){obj});
            }
        }
    }

    public GameObject GetObj(string objName,string pathName)
    {
        GameObject obj = null;
        // The first entry is taken. A destroyed entry is logged and dropped from the list, and
        // the next one is tried.
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            if(obj)
            {
            obj.SetActive(true);
            pool[objName].Remove(obj);
            return obj;
            }else
            {
                gdk_game_manager.log("-----------========== find nul",2);
                pool[objName].RemoveAt(0);
                // Recursion repeats until a live entry is found or the list empties, then falls
                // through to creation.
                return GetObj(objName, pathName);
            }
            
        }
        //否则创建
        GameObject loadObj = null;
        if(prefabs.ContainsKey(objName))
        {
            loadObj = prefabs[objName];
        }
        else
        {
            loadObj = Resources.Load(pathName) as GameObject;
            prefabs.Add(objName,loadObj);
        }
        // A new instance gets no parent here; initData parents it to its box.
        obj = GameObject.Instantiate(loadObj);
        obj.name = objName;
        return obj;
    }
    /// <summary>
    /// Files the object under its current name, so renaming it after GetObj would put it in another
    /// list.
    /// </summary>
    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.parent = PoolPlayer.Instance.GetObj();
        if(pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        else
        {
            pool.Add(obj.name,new List<GameObject>(){obj});
        }
    }
}
