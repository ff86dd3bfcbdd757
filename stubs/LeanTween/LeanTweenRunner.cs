// Stand-in for LeanTween's hidden driver object: advances every running tween once a frame.
using UnityEngine;

internal sealed class LeanTweenRunner : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Advance(Time.deltaTime);
    }
}
