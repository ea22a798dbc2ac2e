/*
 * Loads prefabs from Resources and pre-creates pooled instances of them through ObjectPoolManager,
 * then hands out pooled objects by prefab name. Start fills the prefab table and then starts a
 * pool fill. InitPool needs that table, and each call resets HasInit and InitProgress while a
 * coroutine fills the pools over several frames; Loading polls both values to show progress.
 * GetObject returns null and logs an error for an unknown name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{

    bool hasInit = false;
    public bool HasInit { get { return hasInit; } }
    float initProgress = 0;
    public float InitProgress { get { return initProgress; } }

    /// <summary>
    /// Keyed by enum member name or by a fixed name such as Tile, and filled only in LoadResouces.
    /// </summary>
    Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    void Start()
    {
        LoadResouces();
        InitPool();
    }

    public void InitPool()
    {
        hasInit = false;
        initProgress = 0;
        StartCoroutine(InitPool_ienum());

    }

    IEnumerator InitPool_ienum()
    {

        // Progress rises by 0.1 before each of four batches, with a frame yielded after each, so
        // the values seen between batches run from 0.1 to 0.4 before the value jumps to 1.
        initProgress += 0.1f;
        InitPoolObjectsByEnumType(typeof(OresNames), 50);
        yield return null;

        initProgress += 0.1f;
        InitPoolObjectsByEnumType(typeof(GoldDebris), 15);
        yield return null;

        initProgress += 0.1f;
        // The 1280 tile instances are all made in a single frame, the largest batch of the fill.
        InitPool(prefabs["Tile"], 1280);
        yield return null;

        InitPool(prefabs["TileDebris"], 50);
        InitPool(prefabs["LavaRock"], 100);
        initProgress += 0.1f;
        yield return null;

        InitPool(prefabs["Explosion"], 10);
        InitPool(prefabs["Extension"], 10);


        hasInit = true;
        initProgress = 1;

    }

    void LoadResouces()
    {

        LoadResoucesByEnum("Ores/", typeof(OresNames));
        LoadResoucesByEnum("GoldDebris/", typeof(GoldDebris));
        LoadResoucesByEnum("DrillPrefabs/", typeof(UnitNames));

        GameObject ext = Resources.Load("DrillPrefabs/Extension") as GameObject;
        prefabs.Add("Extension", ext);

        GameObject tile = Resources.Load("TerrainTile/Tile") as GameObject;
        prefabs.Add("Tile", tile);

        GameObject tileDeris = Resources.Load("TerrainTile/TileDebris") as GameObject;
        prefabs.Add("TileDebris", tileDeris);

        GameObject lavaRock = Resources.Load("TerrainTile/LavaRock") as GameObject;
        prefabs.Add("LavaRock", lavaRock);

        GameObject explosion = Resources.Load("Fx/Explosion") as GameObject;
        prefabs.Add("Explosion", explosion);



    }


    void LoadResoucesByEnum(string url, Type enumType)
    {
        foreach (string name in Enum.GetNames(enumType))
        {
            // A name that is already in the table is skipped, so a member name shared between
            // enums keeps the first prefab found.
            if (!prefabs.ContainsKey(name))
            {
                GameObject go = Resources.Load(url + name) as GameObject;
                if (go != null)
                {
                    prefabs.Add(name, go);
                }
                else {
                    // Each OresNames and GoldDebris member needs a prefab, since
                    // InitPoolObjectsByEnumType indexes the table directly with those names.
                    Debug.LogError("no prefab in: " + url + name);
                }
            }

        }
    }

    void InitPoolObjectsByEnumType(Type type, int count)
    {
        foreach (string name in Enum.GetNames(type))
        {
            InitPool(prefabs[name], count);
        }

    }

    void InitPool(GameObject preb, int count)
    {

        // Every instance is requested before any is handed back with destroyPooled, so none goes
        // back into the pool while later ones are still being requested.
        List<GameObject> pooledObjs = new List<GameObject>();

        for (int i = 0; i < count; i++)
        {
            GameObject _obj = ObjectPoolManager.createPooled(preb);
            _obj.name = preb.name + "_Pool";
            pooledObjs.Add(_obj);

        }

        foreach (GameObject obj in pooledObjs)
        {
            ObjectPoolManager.destroyPooled(obj);
        }

    }

    public GameObject GetObject(string name)
    {
        if (prefabs.ContainsKey(name))
        {
            GameObject _gameObject = prefabs[name];
            return ObjectPoolManager.createPooled(_gameObject);
        }
        else
        {
            Debug.LogError("Get Object Error");
            return null;
        }

    }

    public GameObject GetObject(string name, Vector3 position, Quaternion rotation)
    {

        // Position and rotation are applied after the object leaves the pool; an unknown name logs
        // an error twice, once in GetObject and once here.
        GameObject obj = GetObject(name);
        if (obj != null)
        {
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            return obj;
        }
        else {
            Debug.LogError("Get Object Error");
            return null;
        }

    }


    public override void Release()
    {

    }
}
