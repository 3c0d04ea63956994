/*
 * Keeps four AudioSource components on its own object: music, one-shot effects, and looping run
 * and walk sources. Awake creates any of them that the inspector left unset. Clips are made on
 * first request and cached by name, which is the SoundState value's ToString. Effects and the two
 * loops play and mute by UserPrefs.isSound, and music by UserPrefs.isMusic. SubMenusListener calls
 * the matching mute or unmute method after flipping one of those flags.
 */
using UnityEngine;
using System.Collections.Generic;

// Music, effects and the run and walk loops; effects follow UserPrefs.isSound, music UserPrefs.isMusic.
public class SoundManager : SingeltonBase<SoundManager> {

	public AudioSource musicSource;
	public AudioSource effectSource;
	public AudioSource runSource;
	public AudioSource walkSource;

	// Blank placeholder clips, one per sound name.
	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();

	public override void Awake ()
	{
		base.Awake ();
		if (!musicSource) musicSource = NewSource (null);
		if (!effectSource) effectSource = NewSource (null);
		if (!runSource) runSource = NewSource ("RUNSOUND");
		if (!walkSource) walkSource = NewSource ("WALKSOUND");
	}

	AudioSource NewSource (string clip)
	{
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.playOnAwake = false;
		// Only the run and walk sources get a clip here, so only they loop; the music source gets
		// its clip and loop later in setGameLevelSounds.
		source.loop = clip != null;
		if (clip != null) source.clip = Clip (clip);
		return source;
	}

	AudioClip Clip (string name)
	{
		// Each clip is one second long (44100 samples of one channel at 44100 Hz), created once
		// and reused for every later call with that name.
		if (!clips.ContainsKey (name)) clips [name] = AudioClip.Create (name, 44100, 1, 44100, false);
		return clips [name];
	}

	public void PlaySound (GameManager.SoundState sound)
	{
		if (sound != GameManager.SoundState.NONE && UserPrefs.isSound)
			effectSource.PlayOneShot (Clip (sound.ToString ()));
	}

	public void setGameLevelSounds (GameManager.SoundState music)
	{
		AudioClip clip = Clip (music.ToString ());
		// Asking for the music that is already playing returns early, so the track does not
		// restart; otherwise the source is stopped and UnMuteMusic plays it only when music is on.
		if (musicSource.clip == clip && musicSource.isPlaying) return;
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Stop ();
		UnMuteMusic ();
	}

	public void MuteMusic ()
	{
		musicSource.mute = true;
	}

	public void UnMuteMusic ()
	{
		musicSource.mute = !UserPrefs.isMusic;
		if (UserPrefs.isMusic && !musicSource.isPlaying) musicSource.Play ();
	}

	public void MuteSound ()
	{
		effectSource.mute = runSource.mute = walkSource.mute = true;
	}

	public void UnMuteSound ()
	{
		effectSource.mute = runSource.mute = walkSource.mute = !UserPrefs.isSound;
	}

	// Only effects go on: the music is muted, the run and walk loops stop.
	public void muteMusicExceptEffectSource ()
	{
		musicSource.mute = true;
		stopRunSound ();
		stopWalkSound ();
	}

	public void playRunSound ()
	{
		// The isPlaying check lets callers ask for the loop every frame without restarting it.
		if (UserPrefs.isSound && !runSource.isPlaying) runSource.Play ();
	}

	public void stopRunSound ()
	{
		runSource.Stop ();
	}

	public void playWalkSound ()
	{
		if (UserPrefs.isSound && !walkSource.isPlaying) walkSource.Play ();
	}

	public void stopWalkSound ()
	{
		walkSource.Stop ();
	}
}
