// Stand-in for Unity's AudioClip and AudioSource: no sound device, playback follows game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }

		public float length
		{
			get
			{
				if (frequency > 0)
					return (float)samples / frequency;
				return 0f;
			}
		}

		/// <summary>
		/// The channels and stream arguments are ignored; Unity's clip keeps its channel count.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.frequency = frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_time, m_stamp;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				return Sync().m_playing;
			}
		}

		public float time
		{
			get
			{
				return Sync().m_time;
			}
			set
			{
				Sync().m_time = value;
			}
		}

		public int timeSamples
		{
			get
			{
				if (clip)
					return (int)(time * clip.frequency);
				return 0;
			}
			set
			{
				if (clip)
					time = (float)value / clip.frequency;
				else
					time = 0f;
			}
		}

		public void Play()
		{
			if (!clip)
				return;
			if (Sync().m_playing)
				m_time = 0f;
			m_playing = true;
			// Logs the clip name; Unity writes no log entry on Play.
			Debug.Log("play " + clip.name);
		}

		public void Stop()
		{
			m_playing = false;
			m_time = 0f;
		}

		internal override void OnAwake()
		{
			if (playOnAwake)
				Play();
		}

		AudioSource Sync()
		{
			if (m_playing)
				m_time += Time.time - m_stamp;
			m_stamp = Time.time;
			float length = clip ? clip.length : 0f;
			if (m_playing && m_time >= length)
			{
				if (loop && length > 0f)
					m_time %= length;
				else
					Stop();
			}
			return this;
		}
	}
}
