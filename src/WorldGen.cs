/*
 * Streams terrain cells of 16 units around the camera, building only cells with negative Y. When
 * the camera enters a new cell, the 3x3 block around it is filled from randomly chosen prefabs,
 * each keyed by its coordinates. Every frame, cells above the camera's top edge are taken down by
 * a coroutine that returns their children to the pool over several frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldGen : MonoBehaviour
{
    public TerrainGenerationCell CellPrefab;
    public TerrainGenerationCell CellPrefabIce;
    public TerrainGenerationCell CellPrefabTemple;
    private Dictionary<string, TerrainGenerationCell> m_cellMap;
    /// <summary>
    /// Starting at -100 normally makes the first Update see a changed cell and build the first
    /// block.
    /// </summary>
    private int m_prevCellX = -100;
    private int m_prevCellY = -100;
    private const string KeyFormat = "x{0}y{1}";
    private const int cellSize = 16;

    private void Start()
    {
        UnityEngine.Random.seed = DateTime.Now.Millisecond;

        m_cellMap = new Dictionary<string, TerrainGenerationCell>();
    }

    private void Update()
    {
        // For example, camera x = -20 gives -20 / 16 = -1.25, which floors to cell -2.
        int cellX = Mathf.FloorToInt(Camera.main.transform.position.x / cellSize);

        int cellY = Mathf.FloorToInt(Camera.main.transform.position.y / cellSize);

        if (m_prevCellX != cellX || m_prevCellY != cellY)
        {
            m_prevCellX = cellX;

            m_prevCellY = cellY;

            UpdateCells();
        }



        List<string> removingCellKeys = new List<string>();

        // Viewport y = 1 is the top edge of the camera view, converted here to world y.
        cameraUpLineDepth = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;

        foreach (var key in m_cellMap.Keys)
        {
            if (m_cellMap[key].transform.position.y > cameraUpLineDepth)
            {
                removingCellKeys.Add(key);



            }
        }


        foreach (var key in removingCellKeys)
        {
            // removingList stops a second coroutine from being started for a key that is already
            // being removed.
            if (!removingList.Contains(key))
            {
                removingList.Add(key);

                StartCoroutine(RemoveDelay(key));
            }
        }



    }



    List<string> removingList = new List<string>();

    IEnumerator RemoveDelay(string key)
    {
        TerrainGenerationCell cell = m_cellMap[key];

        // The key leaves the map at once, so later frames skip this cell and UpdateCells may build
        // that key again.
        m_cellMap.Remove(key);

        // Children are collected first because clearing a child's parent shifts the remaining
        // child indices.
        Transform[] childrenList = new Transform[cell.transform.childCount];

        for (int i = cell.transform.childCount - 1; i >= 0; i--)
        {
            childrenList[i] = cell.transform.GetChild(i);
        }


        

        for (int i = childrenList.Length - 1; i >= 0; i--)
        {
            Transform child = childrenList[i];

            if (child != null)
            {
                child.parent = null;

                ObjectPoolManager.destroyPooled(child.gameObject);

                // Yielding on every third index spreads the pool returns over several frames.
                if (i % 3 == 0)
                {
                    yield return null;
                };
            }
        }

        Destroy(cell.gameObject);

        // The key is released only after the cell object is destroyed.
        removingList.Remove(key);
    }


    void UpdateCells()
    {
        for (int j = -1; j <= 1; j = j + 1)
        {
            for (int i = -1; i <= 1; i = i + 1)
            {
                int currentCellX = m_prevCellX + i;

                int currentCellY = m_prevCellY + j;


                // For example, camera cell Y = -1 yields rows -2, -1 and 0, and row 0 is skipped.
                if (currentCellY >= 0)
                {
                    continue;
                }


                string key = string.Format(KeyFormat, currentCellX, currentCellY);


                if (!m_cellMap.ContainsKey(key))
                {

                    TerrainGenerationCell c = GetCelltoBuild();



                    var cellObject = Instantiate(c,
                        new Vector3(currentCellX * cellSize, currentCellY * cellSize), Quaternion.identity);


                    if (cellObject != null)
                    {
                        cellObject.CellSize = cellSize;


                        cellObject.transform.parent = this.transform;

                        m_cellMap.Add(key, cellObject);
                    }
                }
            }
        }
    }
    TerrainGenerationCell GetCelltoBuild()
    {


        // Temple wins about 1.5% of the time and Ice about 7.9% (0.985 × 0.08), leaving the plain
        // cell at about 90.6%.
        if (UnityEngine.Random.value > 0.985f)
        {
            return CellPrefabTemple;
        }

        if (UnityEngine.Random.value > 0.92f)
        {
            return CellPrefabIce;
        }

        return CellPrefab;
    }


    private float cameraUpLineDepth;

    void OnDrawGizmos()

    {
        // The line shows the top edge computed in the most recent Update.
        Gizmos.DrawLine(new Vector3(-1000f, cameraUpLineDepth, 0), new Vector3(1000, cameraUpLineDepth, 0));
    }


}
