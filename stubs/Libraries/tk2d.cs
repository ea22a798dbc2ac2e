// Stand-in for 2D Toolkit's sprite and animator: they keep the sprite or clip they are given.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName;
    public void Play(string name) { clipName = name; }
}
