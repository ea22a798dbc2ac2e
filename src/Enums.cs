/*
 * Declares enums naming the tile, background, debris, ore and gold-debris variants, the two tile
 * layers, and the two currencies a price can use.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public enum TileName
{
    Dirt,
    HardIce,
    Ice,
    Stone,
    TempleBlock
}

public enum TileBackName
{
    DirtBack,
    IceBack,
    StoneBack,
    TempleBack
}
public enum TileDebris
{
    DirtDebris,
    IceDebris,
    StoneDebris,
    TempleDebris
}
public enum OresNames
{
    Ore01,
    Ore02,
    Ore03,
}

public enum GoldDebris
{
    GoldDebris01,
    GoldDebris02
}

public enum TileType
{
    Tile,
    TileBack
}
public enum PriceType
{
    gold,
    diamond
}
