/*
 * Simpler lava rock that explodes on driller trigger stay or on any collision, with a fixed radius
 * of 3. It deals 5 damage to each tile in range, heats the driller once and destroys ore objects
 * caught in the blast. It then instantiates its explosion prefab and destroys itself instead of
 * using the pool.
 */
using UnityEngine;

public class LavaRockLogicBak : MonoBehaviour
{
    public GameObject ExplosionPrefab;
    public bool Exploded;

    private DrillerControl m_driller;

    // Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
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
        m_driller = GameObject.Find("Driller").GetComponent<DrillerControl>();
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 3);
        bool heated = false;

        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<Tile>() != null)
            {
                colliders[i].GetComponent<Tile>().Damage(5);
            }

            // A drill part may be a child collider, so the parent is checked too; the heated flag
            // limits the heat to one hit per explosion.
            bool isDrill = colliders[i].GetComponent<DrillerControl>() != null || (colliders[i].transform.parent != null && colliders[i].transform.parent.GetComponent<DrillerControl>() != null);
            if (isDrill && !heated)
            {
                heated = true;
                float distance = (m_driller.transform.position - transform.position).magnitude;

                // Heat falls off over 7 units from the driller's root position: at distance 3.5 it
                // adds 10 * 0.5 = 5.
                float falloff = 1 - (distance/7f);
                m_driller.CurrentHeat += 10*falloff;

            }

            bool isLaavRock = colliders[i].GetComponent<LavaRockLogic>() != null;
            if (isLaavRock)
            {

            }

            bool isOre = colliders[i].GetComponent<OreLogic>() != null;
            if (isOre)
            {
                Destroy(colliders[i].gameObject);
            }
            
        }

        Instantiate(ExplosionPrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D _colision)
    {
        Explode();
    }


}
