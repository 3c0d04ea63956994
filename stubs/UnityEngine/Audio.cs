// Stand-in for Unity's AudioSource, AudioClip and AudioListener: no sound device; each audible play is logged as "sound: <clip name>".
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
		public int frequency = 44100, channels = 1, samples = 44100;
		public AudioClip () { }
		public AudioClip (string name) { this.name = name; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip (name) { samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time, spatialBlend, minDistance = 1, maxDistance = 500, panStereo;
		public bool mute, loop, playOnAwake = true, ignoreListenerPause, ignoreListenerVolume;
		public int priority = 128;
		bool playing;
		float started;

		// A looping source plays until stopped; another one for its clip's length (in unscaled time).
		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - started < clip.length); } }

		public void Play ()
		{
			if (clip == null || !isActiveAndEnabled) return;
			playing = true; started = Time.unscaledTime;
			Heard (clip, volume);
		}
		public void Play (ulong delay) { Play (); }
		public void PlayDelayed (float delay) { Play (); }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		public void UnPause () { if (clip != null) playing = true; }
		public void PlayOneShot (AudioClip c) { PlayOneShot (c, 1); }
		public void PlayOneShot (AudioClip c, float volumeScale) { if (c != null && isActiveAndEnabled) Heard (c, volume * volumeScale); }
		public static void PlayClipAtPoint (AudioClip c, Vector3 position, float volume = 1) { if (c != null && volume > 0 && AudioListener.volume > 0) Host.Log.Add ("sound: " + c.name); }

		void Heard (AudioClip c, float v)
		{
			if (!mute && v > 0 && (AudioListener.volume > 0 || ignoreListenerVolume)) Host.Log.Add ("sound: " + c.name);
		}
	}
}
