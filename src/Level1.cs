/*
 * Provides the data-bound model for a loading screen and a scene that fills its progress before
 * moving on. Level1Context holds two bindable properties, Progress and LoadingText, and exposes
 * each both as a Property object for binding and as a plain accessor. Level1 creates a context in
 * Awake and hands it to its view, and its Start coroutine raises Progress each frame.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class Level1Context : Context
{
    private readonly Property<float> _privateProgressProperty = new Property<float>();
    public Property<float> ProgressProperty { get { return _privateProgressProperty; } }

    public float Progress { get { return ProgressProperty.GetValue(); } set { ProgressProperty.SetValue(value); } }

    private readonly Property<string> _privateLoadingTextProperty = new Property<string>();
    public Property<string> LoadingTextProperty { get { return _privateLoadingTextProperty; } }

    public string LoadingText { get { return LoadingTextProperty.GetValue(); } set { LoadingTextProperty.SetValue(value); } }

}

public class Level1 : MonoBehaviour
{
    public NguiRootContext View;
    public Level1Context Context;
    // Use this for initialization
    void Awake()
    {
        Context = new Level1Context();
        View.SetContext(Context);
    }

    IEnumerator Start()
    {
        float progress = 0;
        while (progress < 1f)
        {
            // Progress grows by the frame time, so at time scale 1 it reaches 1 after about one
            // second, and then Level2 is loaded.
            progress += Time.deltaTime * 1f;
            Context.Progress = progress;
            yield return null;
        }
        Application.LoadLevel("Level2");
    }
}
