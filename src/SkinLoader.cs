/*
 * Records which skin sprite and audio clip slot an object takes, with the components that receive
 * them, and copies skin sprites into button states: either a Button's pressed and disabled states
 * or a SoundButton's on and off sprite sets.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public enum SpriteTypes
{
Background,
 ColumnsBackground,
 BottomBackground, 
 FieldsBackground, 
 AutoRollPanel, 
 AutoRollBackground, 
 RollAmountButton_Normal, 
 RollAmountButton_Pressed, 
 AutoRollButton_Normal_Adv, 
 AutoRollButton_Pressed_Adv, 
 SubMenuBackground, 
 SubMenuOptionButton, 
 MaxButton_Normal, 
 MaxButton_Pressed, 
 SelectionButton_Normal, 
 SelectionButton_Pressed, 
 MenuButton_Normal, 
 MenuButton_Pressed, 
 RollButton_Normal_Adv, 
 RollButton_Pressed_Adv, 
 SoundButton_Normal, 
 SoundButton_Pressed, 
 FieldBetsBackground, 
 FieldMoneyBackground, 
 HUDTop, 
 Icon01, 
 Icon02, 
 Icon03, 
 Icon04, 
 Icon05, 
 Icon06, 
 Icon07, 
 Icon08, 
 Icon09, 
 Icon10, 
 LinePointOff, 
 LinePointOn, 
 SoundButtonOff_Normal, 
 SoundButtonOff_Pressed
}

public class SkinLoader : MonoBehaviour
{
	public SpriteTypes spriteType;
	public Image myImage;
	public Button myButton;
	public SoundButton soundButton;
	public Text myText;
	public AudioClipTypes clipType;
	public AudioSource myAudioSource;
	public bool turnObjectOff;

	public void SetButtonTransitionImages (Sprite stateSprites)
	{
		// SpriteState is a struct, so it must be copied, edited and assigned back for the button
		// to change.
		SpriteState buttonSprites = myButton.spriteState;
		buttonSprites.pressedSprite = stateSprites;
		buttonSprites.disabledSprite = stateSprites;
		myButton.spriteState = buttonSprites;
	}

	public void SetButtonTransitionImages (Sprite pressedOn, Sprite normalOff, Sprite pressedOff)
	{
		soundButton.normalOffImage = normalOff;
		soundButton.pressedOffImage = pressedOff;
		// myImage's current sprite becomes the normal on sprite, so it must already show that
		// sprite, and soundButton must be set.
		soundButton.normalOnImage = myImage.sprite;
		soundButton.pressedOnImage = pressedOn;
	}
}
