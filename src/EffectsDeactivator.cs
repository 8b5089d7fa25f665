/*
 * Deactivates this object deactiveTime seconds after each enable.
 */
using UnityEngine;

public class EffectsDeactivator : MonoBehaviour {
	public	float		deactiveTime;
	
	void OnEnable()
	{
		// String name must match TurnOff; renaming breaks it.
		Invoke ("TurnOff", deactiveTime);
	}
	
	void TurnOff()
	{
		gameObject.SetActive (false);
	}
}
