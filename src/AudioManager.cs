/*
 * Plays music and sound effects from clips under Resources/Sound/. Music uses a single
 * AudioSource, and an intro clip can be followed by a loop clip, which Update starts once the
 * intro stops. Effects reuse an idle source from the list or add a new one. Volumes are read from
 * the saved BGM and SFX options each time a clip starts.
 */
using UnityEngine;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

public class AudioManager : Immortal<AudioManager>
{
	private const string SoundPath = "Sound/";

	public AudioSource bgmSoundObj;
	public List<AudioSource> souundObjectList = new List<AudioSource>();

	private AudioClip m_LoopClip;

	void Update()
	{
		if (m_LoopClip != null && !bgmSoundObj.isPlaying)
		{
			PlayBGMClip(m_LoopClip, true);
			// Cleared so the loop clip is started only once.
			m_LoopClip = null;
		}
	}

	public void PlayBGM(string introName, string loopName = null, bool isLoop = true)
	{
		if (bgmSoundObj == null)
		{
			bgmSoundObj = gameObject.AddComponent<AudioSource>();
		}
		m_LoopClip = loopName != null ? LoadClip(loopName) : null;
		// With a loop clip the intro plays once. Without one, isLoop decides whether the single
		// clip repeats.
		PlayBGMClip(LoadClip(introName), m_LoopClip == null && isLoop);
	}

	public void StopBGM()
	{
		m_LoopClip = null;
		if (bgmSoundObj != null)
		{
			bgmSoundObj.Stop();
		}
	}

	public void PlaySound(string soundName, bool isLoop)
	{
		AudioSource source = souundObjectList.Find(item => !item.isPlaying);
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			souundObjectList.Add(source);
		}
		source.clip = LoadClip(soundName);
		source.loop = isLoop;
		source.volume = Singleton<DataManager>.instance.GetFloatData(DataKey.SFXVOICE);
		source.Play();
	}

	private void PlayBGMClip(AudioClip clip, bool isLoop)
	{
		bgmSoundObj.clip = clip;
		bgmSoundObj.loop = isLoop;
		bgmSoundObj.volume = Singleton<DataManager>.instance.GetFloatData(DataKey.BGM);
		bgmSoundObj.Play();
	}

	private AudioClip LoadClip(string clipName)
	{
		return Resources.Load(SoundPath + clipName, typeof(AudioClip)) as AudioClip;
	}
}
