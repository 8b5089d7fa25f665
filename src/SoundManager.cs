using UnityEngine;
using UnityEngine.Audio;

public enum AudioStates
{
	AudioOn,
	AudioOff
}
public enum AudioClipTypes
{
	BGM,
	Button_default,
	Button_roll,
	Column_roll,
	Column_stop
}
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance = null;
	public AudioMixerSnapshot[] snapshots;
	public float[] weights;
	public AudioMixer mixer;
	public bool soundOn { get; private set; }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad(gameObject);

		soundOn = true;
	}

	public static void ChangeAudioState(AudioStates audioState)
	{
		switch (audioState)
		{
			case AudioStates.AudioOn:
				instance.weights[0] = 1;
				instance.weights[1] = 0;
				instance.soundOn = true;
				instance.mixer.TransitionToSnapshots(instance.snapshots, instance.weights, 0);
				break;
			case AudioStates.AudioOff:
				instance.weights[0] = 0;
				instance.weights[1] = 1;
				instance.soundOn = false;
				instance.mixer.TransitionToSnapshots(instance.snapshots, instance.weights, 0);
				break;
			default:
				break;
		}
	}
}
