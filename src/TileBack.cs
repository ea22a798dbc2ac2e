/*
 * Background tile that, on Init, clears its block link and picks a random sprite from Variations.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileBack : MonoBehaviour 
{
    public Transform block;

    public List<Sprite> Variations;
    private SpriteRenderer sprite;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }
    public void Init()
    {
        block = null;
        sprite.sprite = Variations[Random.Range(0, Variations.Count)];
    }
}
