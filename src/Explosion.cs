/*
 * Plays a pooled explosion: the first Update after enabling starts its sound and animation, and
 * two seconds later the object clears the animator flag and returns itself to the pool.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    float needTime=2f;
    float beginTime;
    public Animator explosionAnimator;
    bool hasInit = false;
    void Awake () {
    
	}

    void Start()
    {

    }

	void Update ()
    {

	    if(hasInit==false)
        {
            Init();
        }

        if (Time.time - beginTime > needTime)
        {

            explosionAnimator.SetBool("Enable", false);

            ObjectPoolManager.destroyPooled(gameObject);

        }



    }
    void OnDisable()
    {
        // Clearing the flag makes a reused pooled instance restart its sound and timer on its next
        // Update.
        hasInit = false;
    }
    void Init()
    {


        hasInit = true;

        GetComponent<AudioSource>().Play();

        beginTime = Time.time;
        explosionAnimator.SetBool("Enable", true);

    }
}
