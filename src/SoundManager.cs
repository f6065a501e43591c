/*
 * Keeps a single lazily created instance that plays music and effects on two AudioSources handed
 * in later. Until a source arrives, the calls that need it do nothing, except PlayMusic, which
 * keeps its clip for SetMusicSource to start. Effects are looked up by the names given to
 * SetSound. The stored values are read when music starts or the sound source is set, and
 * SetMusicValue and SetSoundValue store a value and also change the live volume.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music and sound on the two AudioSources that ScreenController creates. The music and sound
/// values (0..1, default 1) are kept in PlayerPrefs and a new value applies at once.
/// </summary>
public class SoundManager
{
	private static SoundManager _instance = null;

	private AudioSource musicSource;
	private AudioSource soundSource;
	private AudioClip music;
	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	public static SoundManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new SoundManager();
		}
		return _instance;
	}

	/// <summary>Music asked for before the source existed starts now.</summary>
	public void SetMusicSource(AudioSource source)
	{
		musicSource = source;
		if (music != null)
		{
			PlayMusic(music);
		}
	}

	public void SetSoundSource(AudioSource source)
	{
		soundSource = source;
		soundSource.volume = GetSoundValue();
	}

	public void SetSound(string soundName, AudioClip clip)
	{
		sounds[soundName] = clip;
	}

	public void PlayOnce(string soundName)
	{
		AudioClip clip;
		// A name never given to SetSound, or given a null clip, plays nothing.
		if (soundSource != null && sounds.TryGetValue(soundName, out clip) && clip != null)
		{
			soundSource.PlayOneShot(clip);
		}
	}

	public void PlayMusic(AudioClip clip)
	{
		music = clip;
		if (musicSource == null)
		{
			return;
		}
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.volume = GetMusicValue();
		musicSource.Play();
	}

	public void ChangeMusicVolume(float volume)
	{
		if (musicSource != null)
		{
			// Only the live volume changes and music_value stays as stored, so the next PlayMusic
			// sets the stored value again.
			musicSource.volume = volume;
		}
	}

	public void MuteMusic(bool mute)
	{
		if (musicSource != null)
		{
			musicSource.mute = mute;
		}
	}

	public void PlaySoundLoop(AudioClip clip)
	{
		if (soundSource == null)
		{
			return;
		}
		// The loop shares the source that PlayOnce uses, so each call replaces the clip set here
		// before. Its volume is the stored sound value, which SetSoundSource and SetSoundValue put
		// on the source.
		soundSource.clip = clip;
		soundSource.loop = true;
		soundSource.Play();
	}

	public void StopSoundLoop()
	{
		if (soundSource == null)
		{
			return;
		}
		soundSource.loop = false;
		soundSource.Stop();
	}

	public float GetMusicValue()
	{
		return PlayerPrefs.GetFloat("music_value", 1.0f);
	}

	public void SetMusicValue(float value)
	{
		PlayerPrefs.SetFloat("music_value", value);
		ChangeMusicVolume(value);
	}

	public float GetSoundValue()
	{
		return PlayerPrefs.GetFloat("sound_value", 1.0f);
	}

	public void SetSoundValue(float value)
	{
		PlayerPrefs.SetFloat("sound_value", value);
		if (soundSource != null)
		{
			soundSource.volume = value;
		}
	}
}
