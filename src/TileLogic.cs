/*
 * Breakable terrain tile, reused from a pool and reset by InitTile. The drill head wears it down
 * every frame it overlaps and hits it once on entry according to drill speed; the driller body
 * chips it while touching or colliding. Each hit lowers Health and refreshes the crack sprite and
 * tint. At zero the tile spawns debris, releases its ore overlay and drops, plays a crumble sound
 * and returns to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tile : MonoBehaviour
{
    public Transform block;
    public BoxCollider2D collider;

    public TileType tileType;
    public TileName tileName;
    public List<string> Variations;
    public List<string> DamageSprites;
    public TileDebris debrisName;

    public tk2dSprite m_sprite;
    public tk2dSprite m_damageSprite;
    public float OrgHealth = 1f;
    public float Health = 1f;
    /// <summary>
    /// Health as of the last InitTile, used as the full mark for the crack sprites and the tint.
    /// </summary>
    private float m_baseHealth;


    private float createDebrisInteval = 0.2f;
    private float lastDebrisTime;

    public OreTileLogic oreTileLogic;

    private Color orgColor = Color.white;
    // Use this for initialization
    void Awake()
    {
    }

    void OnEnable()
    {
        // Hides the crack overlay each time a pooled tile is reused, until the first hit shows it
        // again.
        m_damageSprite.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
    }

    public void InitTile(TileProperty tileProperty,int level)
    {
        tileType = TileType.Tile;
        collider.enabled = true;
        string spriteName = MonoSingleton<LoadData>.inst.GetTileSpriteName(tileProperty.tileName);
        m_sprite.SetSprite(spriteName);
        tileName = tileProperty.tileName;
        // Health grows by 1.5 per level above 1: durable 10 at level 5 gives 16.
        Health = tileProperty.durable+(level-1)*1.5f;
        OrgHealth = Health;
        m_baseHealth = Health;
        // Random brightness from 0.5 to 1.5 times white, with alpha forced to 1, so neighbouring
        // tiles differ.
        orgColor = Random.Range(0.5f, 1.5f) * Color.white;
        orgColor.a = 1f;

        m_sprite.color = orgColor;
        oreTileLogic = null;
        block = null;
        switch (tileProperty.tileName)
        {
            case TileName.Dirt:
                debrisName = TileDebris.DirtDebris;
                break;
            case TileName.HardIce:
            case TileName.Ice:
                debrisName = TileDebris.IceDebris;
                break;
            case TileName.Stone:
                debrisName = TileDebris.StoneDebris;
                break;
            case TileName.TempleBlock:
                debrisName = TileDebris.TempleDebris;
                break;
        }
    }

    void OnTriggerStay2D(Collider2D _colision)
    {
        DrillHeadControl head = _colision.GetComponent<DrillHeadControl>();
        if (head != null)
        {
            // Damage here is per second, scaled by frame time; debris is throttled to one piece
            // every 0.2 s.
            Damage(head.damage * Time.deltaTime);

            if (Time.time - lastDebrisTime > createDebrisInteval)
            {
               CreateDebris(_colision.transform.position,0.5f);
                lastDebrisTime = Time.time;
            }
        }
        else
        {
            if (_colision.gameObject.tag =="Driller")
            {
              Damage(0.2f);
            }
        }
      
    }

    void OnTriggerEnter2D(Collider2D _colision)
    {
        DrillHeadControl head = _colision.GetComponent<DrillHeadControl>();
        if (head != null && MonoSingleton<MainGameLogic>.Exist())
        {
            float velocityPercent = MonoSingleton<MainGameLogic>.inst.drillControl.VelocityPercent;

            // DrillHeadControl adds 30 to its property damage, so this works out to
            // velocityPercent * (property damage - 8): property damage 20 at half speed deals 6.
            float damageValue = velocityPercent*(head.damage-30-8);
           Damage(damageValue);
        }
    }

    void OnCollisionEnter2D(Collision2D _colision)
    {
        if (_colision.gameObject.tag == "Driller")
        {
            // Impact scales with relative speed: 10 units per second deals 4.
            Damage(_colision.relativeVelocity.magnitude * 0.4f);
        }
    }

    public void CreateDebris(Vector2 _point, float _scale)
    {
        GameObject obj = MonoSingleton<PoolManager>.inst.GetObject("TileDebris", _point, Quaternion.identity);

        Debris debris = obj.GetComponent<Debris>();
        debris.Init(debrisName);
        obj.transform.localScale = new Vector3(_scale, _scale);
    }

    public void Damage(float _damage)
    {
        Health -= _damage;

        if (Health <= 0)
        {
            for (int i = 0; i < 3; i++)
            {
                CreateDebris(transform.position, 1f);
            }
            DropOre();
            MonoSingleton<AudioManager>.inst.PlayCrumble();
            ObjectPoolManager.destroyPooled(gameObject);
        }
        UpdateVisuals();
    }

    void DropOre()
    {
        if(oreTileLogic == null)
        {
            return;
        }

        // Each listed debris prefab is spawned by its enum name at the tile's position with a
        // random spin, then the overlay itself goes back to the pool.
        foreach (GoldDebris name in oreTileLogic.PrefabDropNames)
        {
            MonoSingleton<PoolManager>.inst.GetObject(name.ToString(), transform.position, Quaternion.Euler(0, 0, Random.Range(-180f, 180f)));
        }
        ObjectPoolManager.destroyPooled(oreTileLogic.gameObject);
       
    }
    void UpdateVisuals()
    {
        float healthRatio = Health / m_baseHealth;

        // Splits base health into equal bands, and the last band whose start Health exceeds picks
        // the sprite. Example: base 16 with 4 sprites gives starts 0, 4, 8 and 12, so Health 10
        // shows sprite index 2, and any Health above 0 shows a crack sprite.
        float value = m_baseHealth / DamageSprites.Count;

        for (int i = 0; i < DamageSprites.Count; ++i)
        {
            float s = i * value;
            if (Health > s)
            {
                m_damageSprite.SetSprite(DamageSprites[i]);
                m_damageSprite.gameObject.SetActive(true);
            }
        }

        // The tint fades from the tile's own colour toward gray as health drops.
        m_sprite.color = Color.Lerp(Color.gray, orgColor, healthRatio);

    }

    void OnBecameVisible()
    {
        // Colliders are live only while on screen, so off-screen tiles take no contact damage.
        collider.enabled = true;
    }

    void OnBecameInvisible()
    {
    
        collider.enabled = false;
    }
}
