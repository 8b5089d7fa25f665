/*
 * Scrolls one reel of ten icon rects. Spin draws a target icon and starts the scroll; StopSpin
 * arms the stop, after which Update halts when the target's rect enters the stop window, snaps the
 * rects into slots, fills FinalIcons and then calls the callback. Call Spin before StopSpin, since
 * Spin clears the stop flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlotColumn : MonoBehaviour
{
	private bool findSelectedIcon;
	private bool stopped = true;
	private string selectedBaseIcon;
	private AudioSource columnAudio;
	public RectTransform[] iconsRects;
	public bool randomizeIcons;
	private string[] finalIcons = new string[3];
	public string[] FinalIcons { get { return finalIcons; } }

	private Callback callBack;

	private void Start()
	{
		columnAudio = GetComponent<AudioSource>();
		if (randomizeIcons) SetInitialPosition();
		else Quicksort.Sort(iconsRects, 0, iconsRects.Length - 1);		
	}

	private void Update()
	{
		if (!stopped)
		{
			for (int i = 0; i < iconsRects.Length; i++)
			{
				iconsRects[i].localPosition = new Vector2(iconsRects[i].localPosition.x, iconsRects[i].localPosition.y - Globals.maxSpinSpeed);
				if (iconsRects[i].localPosition.y < -280)
				{
					// A wrapped rect goes 150 above its predecessor, with index 0 using index 9,
					// so there must be exactly ten rects.
					int nextRectIndex = i - 1 < 0 ? 9 : i - 1;
					iconsRects[i].localPosition = new Vector2(iconsRects[i].localPosition.x, iconsRects[nextRectIndex].localPosition.y + 150);
				}
				if (findSelectedIcon)
				{
					// When rects start at multiples of 150, moving by 30 keeps them on multiples
					// of 30, so the target stops at exactly y = 0.
					bool isBetween = iconsRects[i].localPosition.y < 30 && iconsRects[i].localPosition.y > -1;
					// Matching is by GameObject name, so rects must be named like the strings
					// SelectIcon returns.
					if (isBetween && selectedBaseIcon == iconsRects[i].name)
					{
						stopped = true;
						columnAudio.Play();
						AdjustIconsPosition();
						callBack();
						break;
					}
				}
			}
		}
	}

	private void SetInitialPosition()
	{
		List<int> positionList = new List<int> {-1, 0, 1, 2, 3, 4, 5, 6, 7, 8 };
		for (int i = 0; i < iconsRects.Length; i++)
		{
			int randomPositionIndex = UnityEngine.Random.Range(0, positionList.Count);
			iconsRects[i].localPosition = new Vector2(iconsRects[i].localPosition.x, 150 * positionList[randomPositionIndex]);
			positionList.RemoveAt(randomPositionIndex);
		}
		Quicksort.Sort(iconsRects, 0, iconsRects.Length - 1);
	}

	private void AdjustIconsPosition()
	{
		RectTransform[] unorganizedRects = new RectTransform[10];
		iconsRects.CopyTo(unorganizedRects, 0);
		Quicksort.Sort(unorganizedRects, 0, unorganizedRects.Length - 1);
		// Sorted entries 2, 1 and 0 give the visible names; entry 0 then goes to -150, entries 2
		// to 9 go to 150 up to 1200, and entry 1 stays put.
		for (int i = 0; i < finalIcons.Length; i++) finalIcons[i] = unorganizedRects[2 - i].name;
		for (int i = 0; i < 3; i++)
		{
			var anim = unorganizedRects[i].GetComponentInChildren<Animator>();
			if (anim) anim.SetTrigger("Stop"); 
		}
		unorganizedRects[0].localPosition = new Vector2(unorganizedRects[0].localPosition.x, -150);
		for (int i = 2; i < unorganizedRects.Length; i++) unorganizedRects[i].localPosition = new Vector2(unorganizedRects[i].localPosition.x, 150 * (i - 1));
	}

	private string SelectIcon()
	{
		// The int overload gives 1 to 100, checked against ascending cumulative thresholds: with
		// 20 and 35, a roll of 27 gives Icon02; the last index drops the padding zero.
		float rand = UnityEngine.Random.Range(1, 101);
		for (int i = 0; i < Globals.iconsProbabilityChance.Length; i++)
		{
			if (rand <= Globals.iconsProbabilityChance[i])
			{
				return i < Globals.iconsProbabilityChance.Length - 1 ? "Icon0" + (i + 1) : "Icon" + (i + 1);
			}
		}
		Debug.LogWarning("No icons probability found");
		return string.Empty;		
	}

	public void Spin()
	{
		findSelectedIcon = false;
		stopped = false;
		selectedBaseIcon = SelectIcon();
	}

	public void StopSpin(Callback stopCallback)
	{
		findSelectedIcon = true;
		callBack = stopCallback;
	}

	public delegate void Callback();
}
