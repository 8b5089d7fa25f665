/*
 * Fires the ribbon's Play trigger each time this object is enabled, so showing it again replays
 * it.
 */
using UnityEngine;

public class EffectRibbonAnimation : MonoBehaviour {
    public Animator ribbonAnim;

	void OnEnable () {
        ribbonAnim.SetTrigger("Play");
	}
}
