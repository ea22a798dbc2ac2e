/*
 * A clickable mask that plays its UIPlayTween forward or back on BringIn. It reports clicks to
 * PageControl, calling ClickFirstMask or ClickSecondMask according to maskIndex.
 */
using UnityEngine;

public class MaskPanel : MonoSingleton<MaskPanel>
{

    public enum MaskIndex{firstMask, secondMask}
    UIPlayTween playTween;
    public MaskIndex maskIndex;

    // Use this for initialization
    void Start()
    {
        // BringIn depends on this lookup, so calling it before Start runs would use a null tween.
        playTween = GetComponent<UIPlayTween>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BringIn(bool isBringIn)
    {
        playTween.Play(isBringIn);
    }

    public override void Release() 
    {
        
    }

    public void OnClick()
    {
        if (maskIndex == MaskIndex.firstMask)
        {
            PageControl.inst.ClickFirstMask();
        }else{
            PageControl.inst.ClickSecondMask();
        }
    }

}
