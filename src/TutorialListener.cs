/*
 * Shows the hint panel for one tutorial step. Awake hides the first child and subscribes to
 * EnableTutorialStep. When a message names this stepName, the child is shown and, if there is a
 * context, the bound hint is set to the localized text for that step name; for any other step the
 * child is hidden. TutorialListenerContext also provides OnClick_Next, which advances the
 * tutorial.
 */
using UnityEngine;
using EZData;
using UnityEngine.EventSystems;

public class TutorialListenerContext : Context {
    private readonly Property<string> _privateHintProperty = new Property<string>();

    public void OnClick_Next()
    {
        MonoSingleton<TutorialManager>.inst.NextStep();
    }

    public Property<string> HintProperty { get { return _privateHintProperty; } }

    public string Hint { get {  return HintProperty.GetValue(); } set { HintProperty.SetValue(value); } }
}

public class TutorialListener : MonoBehaviour {

    public NguiRootContext View;
    public TutorialListenerContext Context;
    public string stepName;

    GameObject child;

    void Awake()
    {

        // Without a View, no context is made, so EnableTutorialStep shows the panel but sets no
        // hint text.
        if (View != null)
        {
            Context = new TutorialListenerContext();
            View.SetContext(Context);
        }

        Messenger<string>.AddListener("EnableTutorialStep", EnableTutorialStep);

        // The object needs at least one child, since GetChild(0) throws when there is none.
        child = transform.GetChild(0).gameObject;
        child.SetActive(false);


    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("EnableTutorialStep", EnableTutorialStep);
    }

    void EnableTutorialStep( string _stepName )
    {   
        if (stepName == _stepName)
        {
            child.SetActive(true);
            if (Context != null)
            {
                Context.Hint = LanguageManager.inst.GetValue(stepName);
            }
        }
        else {
            if (child.activeSelf)
            {
                child.SetActive(false);
            }
        }

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
