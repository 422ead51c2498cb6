using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a full-screen overlay over the view and back. Scripts reach the scene's Fader through
/// Instance.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    public CanvasGroup overlay;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float time)
    {
        StartCoroutine(Fade(0.0f, 1.0f, time));
    }

    public void FadeOut(float time)
    {
        StartCoroutine(Fade(1.0f, 0.0f, time));
    }

    IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0.0f; t < time; t += Time.deltaTime)
        {
            overlay.alpha = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        overlay.alpha = to;
    }
}
