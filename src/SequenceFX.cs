using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flashes the winning lines in turn, each starting the next from its callback and going round
/// again, until StopLineEffects ends the running flash.
/// </summary>
public class SequenceFX : MonoBehaviour
{
    /// <summary>
    /// Its own copy, since GameController clears its list at the next spin.
    /// </summary>
    private List<LineFeedback> linesWithMatch = new List<LineFeedback>();
    private int lineIndex;
    private bool showEffect;

    public bool ShowEffect
    {
        get
        {
            return showEffect;
        }
    }

    public void SetLinesWithMatch(List<LineFeedback> lines)
    {
        linesWithMatch = new List<LineFeedback>(lines);
        lineIndex = 0;
        showEffect = true;
        linesWithMatch[lineIndex].FlashLine(FlashNextLine);
    }

    private void FlashNextLine()
    {
        lineIndex = (lineIndex + 1) % linesWithMatch.Count;
        linesWithMatch[lineIndex].FlashLine(FlashNextLine);
    }

    public void StopLineEffects()
    {
        linesWithMatch[lineIndex].ForceFlashEnd();
        showEffect = false;
    }
}
