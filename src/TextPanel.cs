/*
 * Shows popup text by setting the label, then playing its tween forward.
 */
using UnityEngine;

/// <summary>
/// The in-game popup text.
/// </summary>
public class TextPanel : MonoSingleton<TextPanel>
{
    public UILabel label;
    public UIPlayTween tween;

    public void ShowGold(string text)
    {
        label.text = text;
        tween.Play(true);
    }

    public override void Release()
    {
    }
}
