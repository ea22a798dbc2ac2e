/*
 * Pooled lava rock that explodes when the driller touches it, through trigger stay, trigger enter
 * with the Driller tag, or collision. The explosion damages tiles and raises the driller's heat
 * within a radius that grows with depth. It then spawns a pooled explosion effect and returns the
 * rock to the pool. While on screen the rock's collider is on and its sprite pulses; off screen
 * both stop.
 */
using UnityEngine;
using System.Collections;

public class LavaRockLogic : MonoBehaviour
{
    /// <summary>
    /// Stops the rock exploding twice, since several contact callbacks can fire for one touch;
    /// OnEnable resets it so a reused pooled rock can explode again.
    /// </summary>
    public bool Exploded;

    private DrillerControl m_driller;

    public BoxCollider2D collider;
    public tk2dSprite sprite;
    public Transform myTransform;
    float radius = 3f;
    
	void Awake()
	{
        myTransform = transform;
	}

	// Use this for initialization
	void Start ()
	{
	    if (MonoSingleton<MainGameLogic>.Exist())
	    {
	        m_driller = MonoSingleton<MainGameLogic>.inst.drillControl;
	    }
	}

    /// <summary>
    /// Endless pulse: alpha goes from 1 to 0.5 over 0.8 s, then back, flipping direction whenever
    /// passTime passes needTime; only StopAllCoroutines ends it.
    /// </summary>
    IEnumerator ChangeAlpha()
    {
        float needTime = 0.8f;
        float passTime = 0;

        bool fadeIn = false;
        float alpha = 1;
        Color col = sprite.color;

        while (true)
        {
            float lepVal = passTime/needTime;

            if (fadeIn)
            {
                alpha = Mathf.Lerp(0.5f, 1f, lepVal);
            }
            else
            {
                alpha = Mathf.Lerp(1f, 0.5f, lepVal);
            }

            col = sprite.color;
            col.a = alpha;
            sprite.color = col;

            passTime += Time.deltaTime;


            if (passTime > needTime)
            {
                passTime = 0;
                fadeIn = !fadeIn;
            }

            yield return null;
        }
    }

    void OnEnable()
    {
        Exploded = false;
    }

    void OnTriggerStay2D(Collider2D _colision)
    {
        if (_colision.GetComponent<DrillerControl>() != null)
        {
            Explode();
        }
    }

    public void Explode()
    {
        
        if (Exploded)
        {
            return;
        }
        Exploded = true;
        
        // Deeper rocks blast wider: at y = -1200 the radius is 4.5, at y = -300 it stays 3.
        if (Mathf.Abs(myTransform.position.y) > 1400)
        {
            radius = 5;
        }
        else if (Mathf.Abs(myTransform.position.y) > 1000)
        {
            radius = 4.5f;
        }
        else if (Mathf.Abs(myTransform.position.y) > 600)
        {
            radius = 3.5f;
        }
        else
        {
            radius = 3f;
        }

        Collider2D[] colliders = Physics2D.OverlapCircleAll(myTransform.position, radius);
        for (int i = 0; i < colliders.Length; i++)
        {
            float damageFactor = 0.1f;

            Tile tile = colliders[i].GetComponent<Tile>();
            if (tile != null)
            {
                float distance = (colliders[i].transform.position - myTransform.position).magnitude;
                // Linear falloff clamped to 0..1: full at the rock's centre, zero at the edge of
                // the radius.
                float falloff = 1 - (distance / radius);
                falloff = Mathf.Clamp01(falloff);
                float damage = 0;
                // Damage is a share of the tile's original health, so dirt at the centre breaks;
                // tile names not listed take 0. Example: stone with OrgHealth 10 at distance 1.5
                // in radius 3 takes 10 * 0.7 * 0.5 = 3.5.
                switch (tile.tileName)
                {
                    case TileName.Dirt:
                        damage = tile.OrgHealth;
                        break;
                    case TileName.Stone:
                        damage = tile.OrgHealth * 0.7f;
                        break;
                    case TileName.HardIce:
                    case TileName.Ice:
                    case TileName.TempleBlock:
                        damage = tile.OrgHealth * 0.5f;
                        break;
                }
                tile.Damage(damage * falloff);
            }

            bool isDrill = colliders[i].GetComponent<UnitBase>() != null;
            if (isDrill)
            {
                float distance = (colliders[i].transform.position - myTransform.position).magnitude;
                float falloff = 1 - (distance / radius);
                falloff = Mathf.Clamp01(falloff);
                // Up to 500 * 0.1 = 50 heat at the centre; each collider in range that carries
                // UnitBase adds its own share.
                m_driller.CurrentHeat += 500*damageFactor * falloff;
            }
        }
        Messenger.Broadcast("LavaExplosion");
        MonoSingleton<PoolManager>.inst.GetObject("Explosion", myTransform.position, Quaternion.identity);
        ObjectPoolManager.destroyPooled(gameObject);
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag =="Driller")
        {
            Explode();
        }
    }

    void OnCollisionEnter2D(Collision2D _colision)
    {
        if (_colision.transform.GetComponent<DrillerControl>() != null)
        {
            Explode();
        }
    }

    void OnBecameVisible()
    {
        collider.enabled = true;

        // Stopped first so that coming back on screen never leaves two pulse coroutines running.
        StopAllCoroutines();
        StartCoroutine("ChangeAlpha");
    }

    void OnBecameInvisible()
    {
        StopAllCoroutines();
        collider.enabled = false;
    }


}
