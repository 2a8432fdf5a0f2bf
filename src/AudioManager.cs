/*
 * Plays sounds through a fixed pool of 16 AudioSource voices and plays music from a queue. Each
 * sound prototype caps how many of its voices may play at once. OnInit must run before any other
 * call, because it creates the voices, the queue and the music source. OnUpdate runs each frame.
 * It frees voices whose source has stopped, finishes music fade-outs and moves the queue to the
 * next track. SoundID and MusicID values are cast to int and used directly as indices into the
 * prototype arrays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SoundProto
{
	/// <summary>
	/// PlaySound picks one of these clips at random each time, so the array must not be empty.
	/// </summary>
	public AudioClip[]	m_clip;
	/// <summary>
	/// Number of voices now playing this sound. PlaySound raises it. StopVoice, or UpdateVoices
	/// when the source ends, lowers it.
	/// </summary>
	[NonSerialized]
	public int			m_instancesCount;
	/// <summary>
	/// The default of 1 stops a sound from overlapping itself.
	/// </summary>
	public int			m_instancesCountMax		= 1;
}

[Serializable]
public class MusicProto
{
	public AudioClip	m_clip;
}

public class SoundVoice
{
	public bool			m_playing;
	public SoundID		m_soundID;
	public AudioSource	m_source;
}

public class AudioManager : MonoBehaviourSingleton<AudioManager>
{
	[Tooltip("The list of sounds")]
	public SoundProto[]	m_soundProtos;
	[Tooltip("The list of musics")]
	public MusicProto[]	m_musicProtos;

	const int			VoicesCount	= 16;
	SoundVoice[]		m_voices;

	/// <summary>
	/// Position in m_musicQueue of the current track; -1 means no music is scheduled.
	/// </summary>
	int					m_musicIdx				= -1;
	bool				m_musicLoop;
	bool				m_musicShuffle			= true;
	/// <summary>
	/// Fade factor that runs from 1 down to 0; while it is above 0, the old track is fading and the
	/// next track waits.
	/// </summary>
	float				m_musicFadeOut;
	/// <summary>
	/// Volume captured when the fade starts; the fade scales this value.
	/// </summary>
	float				m_musicFadeOutVolume;
	float				m_musicVolume			= 1.0f;
	/// <summary>
	/// Track last started; the shuffle uses it so the same track does not play twice in a row.
	/// </summary>
	MusicID				m_musicLastID			= MusicID.None;
	List<MusicID>		m_musicQueue;
	AudioSource			m_musicSource;

	public void OnInit()
	{
		InitVoices();

		m_musicQueue = new List<MusicID> ();
		m_musicSource = GetComponent<AudioSource> ();

		// Passing false leaves the source untouched; the stored volume is applied when PlayMusic
		// next starts a track.
		SetMusicVolume (Config.instance.GetMusicVolume(), false);
	}

	void InitVoices()
	{
		m_voices = new SoundVoice[VoicesCount];
		for (int i = 0; i < VoicesCount; i++)
		{
			// Each voice gets its own child object so that its AudioSource plays on its own.
			GameObject tmp = new GameObject ();
			tmp.name = "voice"+i;
			tmp.transform.parent = transform;
			AudioSource source = tmp.AddComponent<AudioSource> ();
			source.playOnAwake = false;

			SoundVoice voice = new SoundVoice();
			voice.m_playing	= false;
			voice.m_soundID	= SoundID.None;
			voice.m_source	= source;
			m_voices[i] = voice;
		}
	}

	public bool IsSoundPlaying(SoundID id)
	{
		// Prototype order must match SoundID order, because the id is used as the index.
		SoundProto proto = m_soundProtos [(int)id];
		return (proto.m_instancesCount > 0);
	}

	public int PlaySound2D(SoundID id, Vector3 pos, float volume = 1.0f)
	{
		return PlaySound(id, volume, ComputePan(pos), false);
	}

	/// <summary>
	/// Returns the index of the voice used, or -1 when the sound is at its instance cap or all 16
	/// voices are busy. It takes the first free voice in index order. Example: with a cap of 2 and
	/// 2 already playing, it returns -1 without scanning.
	/// </summary>
	public int PlaySound(SoundID id, float volume = 1.0f, float pan = 0.0f, bool loop = false)
	{
		SoundProto proto = m_soundProtos [(int)id];
		if (proto.m_instancesCount < proto.m_instancesCountMax)
		{
			for (int i = 0; i < VoicesCount; i++)
			{
				SoundVoice voice = m_voices [i];
				if (!voice.m_playing)
				{
					voice.m_playing = true;
					voice.m_soundID = id;

					int stream = UnityEngine.Random.Range(0, proto.m_clip.Length);
					voice.m_source.clip = proto.m_clip[stream];
					voice.m_source.volume = volume;
					voice.m_source.panStereo = pan;
					voice.m_source.loop = loop;
					// Voices are reused, so the playback position is reset here; otherwise a clip
					// could resume where the last one stopped.
					voice.m_source.time = 0.0f;
					voice.m_source.timeSamples = 0;
					voice.m_source.Play ();

					proto.m_instancesCount++;
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Projects the offset from the camera onto the camera's right axis. Within 1.5 units of the
	/// center the pan is 0; beyond that it ramps to full at 5 units. Example: dot 3.25 gives
	/// (3.25-1.5)/3.5 = 0.5; dot -0.5 gives 0.29, clamped to 0; dot -5 gives -1.
	/// </summary>
	public static float ComputePan(Vector3 pos)
	{
		float dot = Vector3.Dot (Camera.main.transform.right, pos - Camera.main.transform.position);
		if (dot > 0.0f)
			return Mathf.Clamp ((dot - 1.5f) / 3.5f, 0.0f, 1.0f);
		return Mathf.Clamp ((dot + 1.5f) / 3.5f, -1.0f, 0.0f);
	}

	public void StopAllVoices()
	{
		for (int i = 0; i < VoicesCount; i++)
			StopVoice (i);
	}

	public void StopVoice(int voice)
	{
		SoundVoice voiceObj = m_voices [voice];
		if (voiceObj.m_playing)
		{
			// Frees the prototype's instance slot while the sound id is still known.
			m_soundProtos[(int)voiceObj.m_soundID].m_instancesCount--;
			voiceObj.m_playing = false;
			voiceObj.m_soundID = SoundID.None;
			voiceObj.m_source.Stop ();
		}
	}

	public bool IsVoicePlaying(int voice)
	{
		SoundVoice voiceObj = m_voices [voice];
		return voiceObj.m_playing;
	}

	public void SetVoiceTime(int voice, float t)
	{
		SoundVoice voiceObj = m_voices [voice];
		if (voiceObj.m_playing)
			voiceObj.m_source.time = t;
	}

	public float GetVoiceTime(int voice)
	{
		SoundVoice voiceObj = m_voices [voice];
		return voiceObj.m_playing? voiceObj.m_source.time: 0.0f;
	}

	public float GetVoiceLength(int voice)
	{
		SoundVoice voiceObj = m_voices [voice];
		if (voiceObj.m_playing)
			return voiceObj.m_source.clip.length;
		return 0.0f;
	}

	public void SetVoiceVolume(int voice, float volume)
	{
		SoundVoice voiceObj = m_voices [voice];
		voiceObj.m_source.volume = volume;
	}

	public void SetVoicePos2D(int voice, Vector3 pos)
	{
		SoundVoice voiceObj = m_voices [voice];
		voiceObj.m_source.panStereo = ComputePan (pos);
	}

	public void SetVoicePan(int voice, float pan)
	{
		SoundVoice voiceObj = m_voices [voice];
		voiceObj.m_source.panStereo = pan;
	}

	public bool IsPlayingMusic()
	{
		// True while the index lies inside the queue, including the wait for a fade-out to finish
		// before the track starts.
		return (0 <= m_musicIdx && m_musicIdx < m_musicQueue.Count);
	}

	/// <summary>
	/// Volume is set after Play so that a fade-out volume left on the source is replaced by the
	/// stored music volume.
	/// </summary>
	void PlayMusic()
	{
		MusicID id = m_musicQueue[m_musicIdx];
		m_musicSource.clip = m_musicProtos[(int)id].m_clip;
		m_musicSource.Play ();
		m_musicSource.volume = m_musicVolume;
		m_musicLastID = id;
	}

	/// <summary>
	/// Does not start playback itself. UpdateMusic starts the track once the current one has faded
	/// (half a second), or on the next frame if nothing is playing.
	/// </summary>
	public void PlayMusic(MusicID id, bool loop)
	{
		StopMusic (false);
		m_musicQueue.Add (id);
		m_musicIdx = 0;
		m_musicLoop = loop;
	}

	public void PlayMusicAll(bool loop)
	{
		StopMusic (false);

		// Queues every MusicID from 0 up to Count-1.
		for (int i = 0; i < (int)MusicID.Count; i++)
			m_musicQueue.Add((MusicID)i);

		ShuffleMusicQueue ();

		m_musicIdx = 0;
		m_musicLoop = loop;
	}

	public void StopMusic(bool immediate = false)
	{
		m_musicFadeOutVolume	= m_musicVolume;
		m_musicIdx				= -1;
		m_musicQueue.Clear();
		if (immediate)
			m_musicSource.Stop ();
		else
			m_musicFadeOut = 1.0f;
	}

	/// <summary>
	/// Copies the queue, then draws entries at random without replacement. The order is uniform,
	/// except for the swap below.
	/// </summary>
	void ShuffleMusicQueue()
	{
		// shuffle music queue

		List<MusicID> all = new List<MusicID> ();
		for (int i = 0; i < m_musicQueue.Count; i++)
			all.Add (m_musicQueue [i]);
		for (int i = 0; i < m_musicQueue.Count; i++)
		{
			int k = UnityEngine.Random.Range (0, all.Count);
			m_musicQueue [i] = all [k];
			all.RemoveAt (k);
		}

		// avoid replaying last music again

		if (m_musicLastID != MusicID.None && m_musicQueue.Count > 1)
		{
			if (m_musicQueue [0] == m_musicLastID)
			{
				int i = UnityEngine.Random.Range (1, m_musicQueue.Count);
				m_musicQueue [0] = m_musicQueue [i];
				m_musicQueue [i] = m_musicLastID;
			}
		}
	}

	public void SetMusicVolume(float volume, bool immediate = false)
	{
		m_musicVolume = volume;
		if (immediate)
			m_musicSource.volume = volume;
	}

	public void OnUpdate()
	{
		UpdateVoices ();
		UpdateMusic ();
	}

	void UpdateVoices()
	{
		for (int i = 0; i < VoicesCount; i++)
		{
			SoundVoice voice = m_voices [i];
			if (voice.m_playing && !voice.m_source.isPlaying)
			{
				voice.m_playing = false;
				if (voice.m_soundID != SoundID.None)
				{
					m_soundProtos[(int)voice.m_soundID].m_instancesCount--;
					voice.m_soundID = SoundID.None;
				}
			}
		}
	}

	void UpdateMusic()
	{
		if (m_musicFadeOut > 0.0f)
		{
			if (m_musicSource.isPlaying)
			{
				// Multiplying by 2 makes the fade last 0.5 seconds.
				m_musicFadeOut -= Time.deltaTime * 2.0f;
				if (m_musicFadeOut <= 0.0f)
				{
					m_musicSource.Stop ();
					m_musicFadeOut = 0.0f;
				}
				else
					m_musicSource.volume = m_musicFadeOutVolume * m_musicFadeOut;
			}
			else
				m_musicFadeOut = 0.0f;
			if (m_musicFadeOut == 0.0f)
			{
				if (IsPlayingMusic ())
					PlayMusic ();
			}
		}
		else if (IsPlayingMusic () && !m_musicSource.isPlaying)
		{
			m_musicIdx++;
			if (m_musicIdx >= m_musicQueue.Count)
			{
				// In loop mode the queue restarts and is reshuffled when shuffle is on; otherwise
				// the queue is cleared and music stops.
				if (m_musicLoop)
				{
					m_musicIdx = 0;
					if (m_musicShuffle)
						ShuffleMusicQueue ();
					PlayMusic ();
				}
				else
				{
					m_musicQueue.Clear();
					m_musicIdx = -1;
				}
			}
			else
				PlayMusic ();
		}
	}
}
