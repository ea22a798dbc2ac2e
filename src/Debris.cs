using UnityEngine;
using System.Collections;

/// <summary>
/// A crumb of a broken tile; it goes back to the pool after a second.
/// </summary>
public class Debris : MonoBehaviour
{
    public tk2dSprite sprite;
    float lifeTime = 1f;

    public void Init(TileDebris debrisName)
    {
        sprite.SetSprite(debrisName.ToString());
        StartCoroutine(BackToPool());
    }

    IEnumerator BackToPool()
    {
        yield return new WaitForSeconds(lifeTime);
        ObjectPoolManager.destroyPooled(gameObject);
    }
}
