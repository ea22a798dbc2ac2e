/*
 * Ore overlay on a tile, listing the gold debris prefabs dropped when that tile breaks.
 */
using UnityEngine;
using System.Collections.Generic;

public class OreTileLogic : MonoBehaviour
{
    public List<GoldDebris> PrefabDropNames;
    public Transform block;
}
