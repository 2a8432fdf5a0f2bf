/*
 * Unit checks of AudioManager built by hand, without the app host. Make sets up a main camera
 * carrying Config, an object with the music AudioSource, and one sound prototype per SoundID, and
 * Frame stands in for a game frame by stepping engine time and then calling the manager's update.
 * Starts are counted through the engine log, where each appears as "play " followed by the clip
 * name. The voice index that PlaySound returns names a child of the manager's object, which Voice
 * reads back to check the source settings.
 */
using UnityEngine;
using Xunit;

public class AudioTests
{
	static AudioManager Make()
	{
		StorageTests.Fresh();
		GameObject o = new GameObject("cam");
		// The MainCamera tag lets Camera.main find this camera, which the pan checks rely on.
		o.tag = "MainCamera";
		o.AddComponent<Camera>();
		Config config = o.AddComponent<Config>();
		config.OnInit();
		// Music volume is set straight on the loaded data, so the music checks start from 0.5.
		config.m_data.m_musicVolume = 0.5f;
		o = new GameObject("audio");
		o.AddComponent<AudioSource>();
		AudioManager a = o.AddComponent<AudioManager>();
		a.m_soundProtos = new SoundProto[(int)SoundID.Count];
		for (int i = 0; i < a.m_soundProtos.Length; i++)
			a.m_soundProtos[i] = new SoundProto { m_clip = new[] { AudioClip.Create("s" + i, 44100, 1, 44100, false) } };
		// The only music track lasts two seconds, 88200 samples at 44100 Hz.
		a.m_musicProtos = new[] { new MusicProto { m_clip = AudioClip.Create("music", 88200, 1, 44100, false) } };
		a.OnInit();
		return a;
	}

	static void Frame(AudioManager a, float dt)
	{
		Engine.Step(dt);
		a.OnUpdate();
	}

	static int Plays(string clip)
	{
		return Engine.log.FindAll(l => l == "play " + clip).Count;
	}

	static AudioSource Voice(AudioManager a, int i)
	{
		return a.transform.GetChild(i).GetComponent<AudioSource>();
	}

	[Fact]
	public void PlaySoundKeepsToTheCapAndTheVoices()
	{
		AudioManager a = Make();
		// The first DoorOpen gets voice 0; a second one is refused with -1 while the first plays,
		// and only one start reaches the log.
		Assert.True(a.PlaySound(SoundID.DoorOpen) == 0 && a.PlaySound(SoundID.DoorOpen) == -1 && Plays("s0") == 1);
		a.m_soundProtos[(int)SoundID.GunShot].m_instancesCountMax = 20;
		// With the GunShot cap raised to 20, voices 1 to 15 are handed out in order.
		for (int i = 1; i < 16; i++)
			Assert.Equal(i, a.PlaySound(SoundID.GunShot));
		// After 16 voices, 0 to 15, both GunShot and Laugh are refused although GunShot is still
		// under its cap of 20, so the voice count is what runs out.
		Assert.True(a.PlaySound(SoundID.GunShot) == -1 && a.PlaySound(SoundID.Laugh) == -1);
		a.StopVoice(3);
		// The freed voice 3 is the one the next sound takes.
		Assert.True(!a.IsVoicePlaying(3) && a.PlaySound(SoundID.Laugh) == 3);
		a.StopAllVoices();
		// Stopping all voices must bring every prototype's instance count back to zero.
		foreach (SoundProto p in a.m_soundProtos)
			Assert.Equal(0, p.m_instancesCount);
	}

	[Fact]
	public void VoiceIsSetAndFreedWhenItsClipEnds()
	{
		AudioManager a = Make();
		// Arguments after the ID are volume, pan and, optionally, looping.
		int v = a.PlaySound(SoundID.Laugh, 0.5f, 0.25f);
		int w = a.PlaySound(SoundID.GunShot, 1, 0, true);
		AudioSource s = Voice(a, v);
		Assert.True(s.volume == 0.5f && s.panStereo == 0.25f && !s.loop && Voice(a, w).loop);
		a.SetVoiceVolume(v, 0.3f);
		a.SetVoicePan(v, -0.4f);
		Assert.True(s.volume == 0.3f && s.panStereo == -0.4f);
		a.SetVoicePos2D(v, new Vector3(3.25f, 0, 0));
		// With the camera at the origin, a sound 3.25 to the right pans to 0.5, the same as 13.25
		// against a camera at 10 below.
		Assert.Equal(0.5f, s.panStereo, 4);
		a.SetVoiceTime(v, 0.5f);
		Assert.True(a.GetVoiceLength(v) == 1 && a.GetVoiceTime(v) == 0.5f);
		// Time starts at 0.5 on the one-second clip, so 0.4 later it is still playing and after
		// 0.8 more it is past its end and freed.
		Frame(a, 0.4f);
		Assert.True(a.IsSoundPlaying(SoundID.Laugh));
		Frame(a, 0.8f);
		Assert.False(a.IsVoicePlaying(v) || a.IsSoundPlaying(SoundID.Laugh));
		// The freed voice reports length 0 and is handed to the next Laugh, while the looping
		// GunShot keeps playing.
		Assert.True(a.GetVoiceLength(v) == 0 && a.IsVoicePlaying(w) && a.PlaySound(SoundID.Laugh) == v);
	}

	[Fact]
	public void PanFollowsTheCameraRight()
	{
		AudioManager a = Make();
		Transform cam = Camera.main.transform;
		cam.position = new Vector3(10, 0, 0);
		// Pairs of sound x and expected pan with the camera at x 10: offsets of 1.4 either way
		// give 0, 3.25 gives 0.5 and -3.25 gives -0.5, and 10 or more gives full pan to that side.
		float[] x = { 8.6f, 11.4f, 13.25f, 6.75f, 20, 0 }, pan = { 0, 0, 0.5f, -0.5f, 1, -1 };
		for (int i = 0; i < x.Length; i++)
			Assert.Equal(pan[i], AudioManager.ComputePan(new Vector3(x[i], 0, 3)), 4);
		// Turned 180 degrees about y, the camera's right points to -x, so the sound 3.25 to the +x
		// side pans to -0.5.
		cam.rotation = Quaternion.Euler(0, 180, 0);
		int v = a.PlaySound2D(SoundID.Laugh, new Vector3(13.25f, 0, 0));
		Assert.Equal(-0.5f, Voice(a, v).panStereo, 4);
	}

	[Fact]
	public void MusicQueueStartsOnTheNextUpdateAndLoops()
	{
		AudioManager a = Make();
		AudioSource m = a.GetComponent<AudioSource>();
		a.PlayMusic(MusicID.Default, false);
		// Music counts as playing as soon as it is queued, but the source starts only on the next
		// update.
		Assert.True(a.IsPlayingMusic() && !m.isPlaying);
		Frame(a, 0.1f);
		Assert.True(m.isPlaying);
		// 2.5 is past the two-second track, so this queue ends and the music stops.
		Frame(a, 2.5f);
		Assert.False(a.IsPlayingMusic() || m.isPlaying);
		// One track: the shuffle can only keep it, so a looping queue replays it.
		a.PlayMusicAll(true);
		Frame(a, 0.1f);
		Frame(a, 2.5f);
		Assert.True(a.IsPlayingMusic() && m.isPlaying);
		// Three starts: the first PlayMusic, the looping queue on its first update, and its replay
		// after 2.5 passes the end of the track.
		Assert.Equal(3, Plays("music"));
	}

	[Fact]
	public void MusicFadesOutAndTakesTheVolume()
	{
		AudioManager a = Make();
		AudioSource m = a.GetComponent<AudioSource>();
		a.PlayMusic(MusicID.Default, true);
		Frame(a, 0.1f);
		float v = m.volume;
		a.SetMusicVolume(0.8f, true);
		// Passing true applies the new volume to the source at once.
		Assert.True(v == 0.5f && m.volume == 0.8f);
		a.PlayMusic(MusicID.Default, false);
		Frame(a, 0.25f);
		// After 0.25 the source is at 0.4, half of 0.8, and after another 0.25 it is back at 0.8.
		Assert.True(a.IsPlayingMusic() && m.isPlaying && Mathf.Approximately(m.volume, 0.4f));
		Frame(a, 0.25f);
		Assert.True(m.isPlaying && m.volume == 0.8f);
		a.SetMusicVolume(0.2f);
		a.StopMusic();
		// The new volume of 0.2 is stored without touching the source, and stopping leaves it at
		// 0.8 until the source stops.
		Assert.False(a.IsPlayingMusic() || m.volume != 0.8f);
		Frame(a, 0.25f);
		Frame(a, 5);
		Assert.False(m.isPlaying);
		a.PlayMusic(MusicID.Default, false);
		Frame(a, 0.1f);
		// The stored 0.2 takes effect when the next track starts.
		Assert.Equal(0.2f, m.volume);
		a.StopMusic(true);
		// With true, StopMusic stops the source at once, without waiting for a frame.
		Assert.False(m.isPlaying);
	}
}
