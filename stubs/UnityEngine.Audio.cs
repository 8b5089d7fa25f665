/*
 * Stand-in for Unity's audio mixer (UnityEngine.Audio): it keeps the snapshot weights it is given
 * and makes no sound.
 */
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public AudioMixerSnapshot(string name) { this.name = name; }
    }

    public class AudioMixer : Object
    {
        public float[] weights { get; private set; }

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            this.weights = (float[])weights.Clone();
        }
    }
}
