/*
 * Loose ore pickup that drifts toward the driller and is collected when it touches one of the
 * driller's child colliders. Collection adds OreValue, returns the ore to the pool and plays the
 * collect sound. Its Rigidbody turns kinematic while the game is paused.
 */
using UnityEngine;

public class OreLogic : MonoBehaviour
{
    private GameObject m_driller;

    private MainGameLogic m_mainGameLogic;

    public int OreValue = 1;

    public CircleCollider2D collider;

    // Use this for initialization
    void Start()
    {
        if (MonoSingleton<MainGameLogic>.Exist())
        {
            m_driller = MonoSingleton<MainGameLogic>.inst.m_driller;
            m_mainGameLogic = MonoSingleton<MainGameLogic>.inst;
        }
        else
        {
            // With no MainGameLogic only this component is removed; the GameObject stays.
            Destroy(this);
        }
    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().isKinematic = m_mainGameLogic.PauseMainGame;

        if (GetComponent<Rigidbody2D>().isKinematic)
        {
            return;
        }
        Vector3 offset = m_driller.transform.position - transform.position;
        float distance = offset.magnitude;

        // Squared falloff over 20 units: at distance 10 the pull is 0.25 of full, and at 20 or
        // more it is 0.
        float falloff = 1 - Mathf.Clamp01(distance / 20f);
        falloff *= falloff;

        GetComponent<Rigidbody2D>().AddForce(falloff * offset.normalized * 20f * Time.fixedDeltaTime);
    }

    void OnCollisionEnter2D(Collision2D _collision2D)
    {
        if (m_driller == null || m_mainGameLogic.PauseMainGame)
        {
            return;
        }
        // Only colliders whose direct parent is the driller root count.
        if (_collision2D.collider != null && _collision2D.collider.transform.parent == m_driller.transform)
        {
            m_driller.GetComponent<DrillerControl>().AddOre(OreValue);
            ObjectPoolManager.destroyPooled(gameObject);

            m_driller.GetComponent<AudioSource>().PlayOneShot(m_driller.GetComponent<DrillerControl>().CollectOreSound);
        }
    }

    void OnBecameVisible()
    {
        collider.enabled = true;
    }

    void OnBecameInvisible()
    {
        collider.enabled = false;
    }
}
