/*
 * Controls one pay line and its indicator lights. ChangeLineState sets the line and its lights
 * together, and FlashLine blinks the line for a set time, hides it, then calls back. ShowLine
 * shows the line for a fixed time.
 */
using UnityEngine;

public class LineFeedback : MonoBehaviour {

    public UnityEngine.UI.Extensions.UILineRenderer lineRenderer;

    public GameObject[] lightOnSprite;
    public GameObject[] lightOffSprite;

    public float flashFrequence;
    public float flashDuration;
    private float flashFrequenceTimer;
    private float flashTotalTimer;
    private bool flash;

    public delegate void Callback();
    /// <summary>
    /// Stored by FlashLine and called once flashDuration is used up; a null callback would throw at
    /// that point.
    /// </summary>
    private Callback callback;

    private void Update()
    {
        if (flash)
        {
            Flashing();
        }
    }

    private void Flashing()
    {
        // Both timers run down together. The line toggles every flashFrequence seconds until
        // flashDuration is spent; with 0.2 and 1.0 it toggles about five times before being
        // hidden.
        flashFrequenceTimer -= Time.deltaTime;
        flashTotalTimer -= Time.deltaTime;

        if (flashFrequenceTimer <= 0.0f)
        {
            lineRenderer.enabled = !lineRenderer.enabled;

            flashFrequenceTimer = flashFrequence;
        }

        if (flashTotalTimer <= 0.0f)
        {
            lineRenderer.enabled = false;
            flash = false;
            callback();
        }
    }

    public void FlashLine(Callback onCallback)
    {
        lineRenderer.enabled = true;

        flashFrequenceTimer = flashFrequence;
        flashTotalTimer = flashDuration;
        flash = true;
        callback = onCallback;
    }

    public void ShowLine(float visibleTime)
    {
        lineRenderer.enabled = true;
        // ForceFlashEnd is invoked by name after visibleTime; it also stops a running flash
        // without calling its callback.
        Invoke("ForceFlashEnd", visibleTime);
    }

    public void ForceFlashEnd()
    {
        flash = false;
        lineRenderer.enabled = false;
    }

    public void ChangeLineState(bool turnOn)
    {
        if (turnOn)
        {
            lineRenderer.enabled = true;
        }
        else
        {
            lineRenderer.enabled = false;
        }

        // lightOffSprite is indexed with lightOnSprite's length, so it needs at least as many
        // entries.
        for (int i = 0; i < lightOnSprite.Length; i++)
        {
            lightOnSprite[i].SetActive(turnOn);
            lightOffSprite[i].SetActive(!turnOn);
        }
    }
}
