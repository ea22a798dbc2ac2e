using UnityEngine;

[ExecuteInEditMode]
public class EnginFire : MonoBehaviour {

    private ParticleSystem partic;

    // Use this for initialization
    void Start()
    {
        partic = GetComponent<ParticleSystem>();
        // The flame renders on the "drill3" sorting layer; ExecuteInEditMode makes this apply in
        // the editor too.
        partic.GetComponent<Renderer>().sortingLayerName = "drill3";
    }

    // Update is called once per frame
    void Update()
    {

    }





}
