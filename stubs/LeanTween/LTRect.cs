// Stand-in for LeanTween's LTRect: an immediate-mode GUI rectangle whose rect, alpha, rotation and margin tweens animate.
using UnityEngine;

public class LTRect
{
    public Rect rect;
    public float alpha = 1f;
    public float rotation;
    public Vector2 margin;
}
