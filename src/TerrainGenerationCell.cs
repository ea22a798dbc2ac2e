/*
 * Builds one square cell of terrain, CellSize tiles per side, at this object's position. Start
 * first fills a solid map from Perlin noise and an ore map of random veins. A coroutine then
 * spawns pooled tiles, lava rocks and ore overlays row by row across frames, so both maps must
 * exist before GenerateCell runs. Temple cells ignore both maps and only build a border of temple
 * blocks, and a PlayerDestroy message stops any generation still in progress.
 */
using UnityEngine;
using System.Collections;

public class TerrainGenerationCell : MonoBehaviour
{


    public int CellSize = 20;

    public bool IsTemple;

    public TileName dirtName;
    public TileBackName dirtBackName;

    public TileName stoneName;
    public TileBackName stoneBackName;

    /// <summary>
    /// Row-major grids indexed y * CellSize + x. The solid map holds 0 for empty, 1 for dirt and 2
    /// for stone; the ore map holds an ore grade from 0 to 3.
    /// </summary>
    private int[] m_solidMap;
    private int[] m_oreMap;

    public Transform myTransform;
    void Awake()
    {
        Messenger.AddListener("PlayerDestroy",PlayerDestroy);
        myTransform = transform;

    }

    void OnDestroy()
    {
        // Unsubscribed here so the messenger does not keep calling a destroyed cell.
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
    }

    // Use this for initialization
    void Start()
    {
        GenerateMap();
        GenerateOreMap();
        StartCoroutine(GenerateCell());
    }

    void PlayerDestroy()
    {
        StopAllCoroutines();
    }

    void GenerateOreMap()
    {
        m_oreMap = new int[CellSize * CellSize];
        // Integer Random.Range excludes its maximum, so this gives 5 to 9 veins.
        int numOres = Random.Range(5, 10);

        for (int i = 0; i < numOres; i++)
        {
            int x = Random.Range(0, CellSize);
            // Vein starts are spread evenly down the cell: with CellSize 20 and 5 veins they start
            // at rows 0, 4, 8, 12 and 16.
            int y = i * CellSize / numOres;

            // Veins walk horizontally toward the other side from where they start, so a start at x
            // 15 heads left.
            int direction = x > CellSize / 2 ? -1 : 1;

            // Each vein takes 3 to 8 steps, and the walk stops early once it leaves the grid.
            int rockLength = 1 + Random.Range(2, 8);

            for (int p = 0; p < rockLength; p++)
            {
                if (x < 0 || x >= CellSize || y < 0 || y >= CellSize)
                {
                    break;
                }

                float value = Random.value;

                float[] c = { 0.0f, 0.6f, 0.9f };

                int o = 0;

                // Grade comes from thresholds: below 0.6 gives 1, 0.6 up to 0.9 gives 2, and 0.9
                // or above gives 3.
                for (int i2 = 0; i2 < c.Length; i2++)
                {
                    if (value >= c[i2])
                    {
                        o = i2 + 1;
                    }
                }
                m_oreMap[y * CellSize + x] = o;

                int size = Random.Range(0, 3);

                // Thickens the vein vertically at half grade using integer division, so grade 1
                // leaves 0 and grades 2 and 3 leave 1. Size 2 marks rows y-2, y-1 and y+1, size 1
                // marks y-1, and size 0 marks none.
                for (int k = -size; k < size; k++)
                {
                    if (k == 0)
                    {
                        continue;
                    }
                    if (k + y < 0 || k + y >= CellSize)
                    {
                        continue;
                    }
                    m_oreMap[(y + k) * CellSize + x] = o / 2;
                }


                x += direction;
                y += Random.Range(-1, 2);
            }
        }
    }

    IEnumerator GenerateCell()
    {
        // Works from the top row down, yielding before each row and again after column 8, so a
        // 20-wide cell spreads its spawning over 40 frames.
        for (int y = CellSize - 1; y >= 0; y--)
        {
            yield return null;

            for (int x = CellSize - 1; x >= 0; x--)
            {
                // Tier rises by 1 per 100 units of depth: a cell at y -450 gives row 5 a level of
                // (450 - 5) / 100 + 1 = 5, clamped to 1..16.
                int tileLevel = (int)(Mathf.Abs(myTransform.position.y) - Mathf.Abs(y)) / 100 + 1;
                tileLevel = Mathf.Clamp(tileLevel, 1, 16);

                if (IsTemple)
                {
                    // Temple cells are hollow: only edge positions get a block.
                    if (x == 0 || y == 0 || x == CellSize - 1 || y == CellSize - 1)
                    {
                        GameObject tempBlock = GetTile(TileName.TempleBlock,tileLevel);
                        tempBlock.transform.parent = myTransform;
                        tempBlock.transform.localPosition = new Vector3(x, y);
                    }
                    continue;
                }
                int value = m_solidMap[y * CellSize + x];

                GameObject tile = null;
                TileName tileName = TileName.Dirt;
                TileBackName backName = TileBackName.DirtBack;
                bool isSolid = true;
                Tile tempTile = null;
                switch (value)
                {
                    case 1:
                        tileName = dirtName;
                        backName = dirtBackName;
                        break;
                    case 2:
                        tileName = stoneName;
                        backName = stoneBackName;
                        break;
                    default:
                        backName = dirtBackName;
                        isSolid = false;
                        break;
                }
                if (isSolid)
                {
                    // Lava chance grows with depth, from 0.1% at the surface to 5% from y -1000
                    // down, and is switched off above 200 units of depth.
                    float depthFactor = Mathf.Clamp01(-myTransform.position.y / 1000f);
                    bool isInRock = UnityEngine.Random.value >= Mathf.Lerp(0.999f, 0.95f, depthFactor);
                    if (Mathf.Abs(myTransform.position.y) < 200)
                    {
                        isInRock = false;
                    }
                    if (isInRock)
                    {
                        tile = MonoSingleton<PoolManager>.inst.GetObject("LavaRock");
                    }
                    else
                    {
                        tile = GetTile(tileName, tileLevel);
                    }
                    tile.transform.parent = myTransform;
                    tile.transform.localPosition = new Vector3(x, y);
                    tile.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 4) * 90);

                    tempTile = tile.GetComponent<Tile>();
                    // Set only when the spawned object has a Tile component, and the ore overlay
                    // below is added only in that case.
                    if (tempTile != null)
                    {
                        tempTile.block = myTransform;
                    }
                }

                bool isOre = true;
                if (isSolid)
                {
                    OresNames oreName = OresNames.Ore01;
                    int oreValue = m_oreMap[y * CellSize + x];

                    // Ore in dirt drops one grade, so a grade 3 spot in dirt yields Ore02.
                    if (value == 1 && oreValue > 1)
                    {
                        oreValue -= 1;
                    }
                    switch (oreValue)
                    {
                        case 1:
                            oreName = OresNames.Ore01;
                            break;
                        case 2:
                            oreName = OresNames.Ore02;
                            break;
                        case 3:
                            oreName = OresNames.Ore03;
                            break;
                        default:
                            isOre = false;
                            break;
                    }
                    if (isOre && tempTile != null)
                    {
                        GameObject ore = MonoSingleton<PoolManager>.inst.GetObject(oreName.ToString());
                        ore.transform.parent = myTransform;
                        ore.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 4) * 90);
                        ore.transform.localPosition = new Vector3(x, y);
                        OreTileLogic orLogic = ore.GetComponent<OreTileLogic>();

                        orLogic.block = myTransform;
                        // Linking the overlay to its tile lets Tile.DropOre spawn the drops and
                        // remove the overlay when the tile breaks.
                        tempTile.oreTileLogic = orLogic;
                    }

                }

                if (x == 8)
                {
                    yield return null;
                }
            }
        }
    }

    void GenerateMap()
    {
        m_solidMap = new int[CellSize * CellSize];
        float seedVal = 500f;
        for (int y = 0; y < CellSize; y++)
        {
            for (int x = 0; x < CellSize; x++)
            {
                float xOrg = x + myTransform.position.x;
                float yOrg = y + myTransform.position.y;
                // Noise is sampled in world coordinates, so neighbouring cells join up. x is
                // sampled at half the frequency of y, which makes features wider than tall, and a
                // small random jitter roughens the edges.
                float value = Mathf.PerlinNoise(xOrg * 0.05f + seedVal, yOrg * 0.1f + seedVal) + Random.Range(-0.05f, 0.05f);

                // Values above 0.35 are solid: above 0.6 is stone, otherwise dirt; the rest stays
                // empty.
                if (value > 0.35f)
                {
                    if (value > 0.6)
                    {
                        m_solidMap[y * CellSize + x] = 2;
                    }
                    else
                    {
                        m_solidMap[y * CellSize + x] = 1;
                    }
                }
                else
                {
                    m_solidMap[y * CellSize + x] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Takes a pooled Tile object and reinitialises it with the property looked up for tileName and
    /// the given depth level, which sets its sprite and health.
    /// </summary>
    GameObject GetTile(TileName tileName,int level)
    {
        GameObject obj = MonoSingleton<PoolManager>.inst.GetObject("Tile");

        Tile tile = obj.GetComponent<Tile>();

        TileProperty tileProperty = MonoSingleton<LoadData>.inst.GetTileProperty(1, tileName);
        tile.InitTile(tileProperty, level);
        return obj;
    }
}
