// Stand-in for the NGUI widgets the game touches: their state only, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour { public float value; }

public class UIPanel : MonoBehaviour { public float alpha = 1; }

public class UILabel : MonoBehaviour { public string text = ""; }

public class UITexture : MonoBehaviour { public Texture mainTexture; }

/// <summary>Playing forward shows its target, playing back hides it.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public void Play(bool forward) { (tweenTarget != null ? tweenTarget : gameObject).SetActive(forward); }
}

/// <summary>Lays its children out in one column, in child order.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100;

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        return list;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(0, -i * cellHeight);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;
    public void CenterOn(Transform target) { centeredObject = target.gameObject; }
}

/// <summary>Setting the value runs the change callbacks with current set to this toggle; turning
/// one on turns the others of its group off first.</summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public int group;
    public readonly List<Action> onChange = new List<Action>();
    bool state;

    public bool value
    {
        get { return state; }
        set
        {
            if (state == value) return;
            if (value && group != 0)
                foreach (GameObject go in Engine.objects)
                {
                    UIToggle other = go.GetComponent<UIToggle>();
                    if (other != null && other != this && other.group == group && other.state) other.value = false;
                }
            state = value;
            UIToggle previous = current;
            current = this;
            foreach (Action callback in onChange) callback();
            current = previous;
        }
    }
}

/// <summary>The camera that takes input; currentCamera is the last one to wake.</summary>
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    public LayerMask eventReceiverMask = -1;
    void Awake() { currentCamera = GetComponent<Camera>(); }
}
