using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen through its overlay, frame by frame: FadeIn to opaque, FadeOut back to clear. Other scripts
/// reach it through Instance, which is set in Awake.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    public CanvasGroup FadeOverlay;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float seconds)
    {
        StartCoroutine(Fade(1, seconds));
    }

    public void FadeOut(float seconds)
    {
        StartCoroutine(Fade(0, seconds));
    }

    IEnumerator Fade(float alpha, float seconds)
    {
        float start = FadeOverlay.alpha;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            FadeOverlay.alpha = Mathf.Lerp(start, alpha, t / seconds);
            yield return null;
        }
        FadeOverlay.alpha = alpha;
    }
}
