using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image over the scene: FadeIn darkens it, FadeOut clears it from dark, then
/// the callback, if one was given, runs (scene changes happen there).
/// </summary>
public class SceneFader : MonoBehaviour
{
    public delegate void Callback();

    public Image fadeImage;
    public float fadeTime;

    private FadeState fadeState;
    private Callback callback;
    private float fadeTimer;
    private bool isFading;

    void Update()
    {
        if (isFading)
        {
            fadeTimer += Time.deltaTime;
            float progress = Mathf.Clamp(fadeTimer / fadeTime, 0.0f, 1.0f);
            SetAlpha(fadeState == FadeState.FadeIn ? progress : 1.0f - progress);

            if (progress >= 1.0f)
            {
                isFading = false;
                // A cleared image stops covering the scene.
                fadeImage.enabled = fadeState == FadeState.FadeIn;

                if (callback != null)
                {
                    callback();
                }
            }
        }
    }

    private void SetAlpha(float alpha)
    {
        fadeImage.color = new Color(0.0f, 0.0f, 0.0f, alpha);
    }

    public void FadeScene(FadeState state, Callback onFadeEnd = null)
    {
        fadeState = state;
        callback = onFadeEnd;
        fadeTimer = 0.0f;
        isFading = true;

        fadeImage.enabled = true;
        SetAlpha(state == FadeState.FadeIn ? 0.0f : 1.0f);
    }
}
