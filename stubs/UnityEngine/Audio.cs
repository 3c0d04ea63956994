// Stand-in for Unity's AudioSource, AudioClip and AudioListener: no sound device; each audible play is logged as "sound: <clip name>".
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		AudioClip () { }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, length = (float)lengthSamples / frequency }; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop, playOnAwake = true, ignoreListenerVolume;
		bool playing;
		float started;

		// A looping source plays until stopped; another one for its clip's length (in unscaled time).
		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - started < clip.length); } }

		public void Play ()
		{
			// A disabled source stays silent here without a message, where Unity warns that it
			// cannot play.
			if (clip == null || !isActiveAndEnabled) return;
			playing = true; started = Time.unscaledTime;
			Heard (clip, volume);
		}
		public void Stop () { playing = false; }
		public void PlayOneShot (AudioClip c) { PlayOneShot (c, 1); }
		public void PlayOneShot (AudioClip c, float volumeScale) { if (c != null && isActiveAndEnabled) Heard (c, volume * volumeScale); }

		void Heard (AudioClip c, float v)
		{
			if (!mute && v > 0 && (AudioListener.volume > 0 || ignoreListenerVolume)) Host.Log.Add ("sound: " + c.name);
		}
	}
}
