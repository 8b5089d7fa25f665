/*
 * Keeps a sound toggle's sprites in step with SoundManager.instance.soundOn: Start shows the
 * current state, and each click swaps to the other sprite set and flips the global audio state.
 * SoundManager.instance must exist before Start, and the Button and Image must sit on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
	public Sprite normalOffImage;
	public Sprite highlightOffImage;
	public Sprite pressedOffImage;
	public Sprite normalOnImage;
	public Sprite highlightOnImage;
	public Sprite pressedOnImage;
	private Button buttonOption;
	private Image buttonImage;

	void Start()
	{
		buttonOption = GetComponent<Button>();
		buttonImage = GetComponent<Image>();
		CheckSoundState();
	}

	private void CheckSoundState()
	{
		// SpriteState is a struct, so it is copied, edited and written back for the change to
		// apply.
		SpriteState buttonSpriteState = buttonOption.spriteState;
		if (SoundManager.instance.soundOn)
		{
			buttonImage.sprite = normalOnImage;
			buttonSpriteState.highlightedSprite = highlightOnImage;
			buttonSpriteState.pressedSprite = pressedOnImage;
			buttonOption.spriteState = buttonSpriteState;
		}
		else
		{
			buttonImage.sprite = normalOffImage;
			buttonSpriteState.highlightedSprite = highlightOffImage;
			buttonSpriteState.pressedSprite = pressedOffImage;
			buttonOption.spriteState = buttonSpriteState;
		}
	}

	public void MusicButtonClicked()
	{
		SpriteState buttonSpriteState = buttonOption.spriteState;
		// The state is read before it changes, so when sound is on, the off sprites are shown and
		// AudioOff is sent.
		if (SoundManager.instance.soundOn)
		{
			buttonImage.sprite = normalOffImage;
			buttonSpriteState.highlightedSprite = highlightOffImage;
			buttonSpriteState.pressedSprite = pressedOffImage;
			buttonOption.spriteState = buttonSpriteState;
			SoundManager.ChangeAudioState(AudioStates.AudioOff);
		}
		else
		{
			buttonImage.sprite = normalOnImage;
			buttonSpriteState.highlightedSprite = highlightOnImage;
			buttonSpriteState.pressedSprite = pressedOnImage;
			buttonOption.spriteState = buttonSpriteState;
			SoundManager.ChangeAudioState(AudioStates.AudioOn);
		}
	}
}
