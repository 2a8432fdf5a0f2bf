/*
 * End-to-end checks that start the whole app through Host with a fresh data folder from Play, then
 * drive it with key presses and frame runs and read the outcome from scenes, pages, settings,
 * audio and the engine log. Each test first brings the app to a known point, either with
 * Host.Start or with Play.ToMenu or Play.ToGame. Config is read from config.xml in the data folder
 * at start, and the tests expect it to be written back when the app pauses or quits, not before.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AppTests
{
	[Fact]
	public void StartUpAppliesTheConfigAndShowsTheMainMenu()
	{
		string data = Play.NewDataPath();
		// Low frame rate, vertical sync on and half music volume; the asserts below expect these
		// to become 30 frames per second, a vSyncCount of 1 and a music source at 0.5.
		File.WriteAllText(Path.Combine(data, "config.xml"), "<ConfigData><m_fps>Low</m_fps><m_vsynch>true</m_vsynch><m_musicVolume>0.5</m_musicVolume></ConfigData>");
		Host.Start(data, 1);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(1, QualitySettings.vSyncCount);

		Assert.True(Play.RunUntil(() => Play.Shows("PageMain"), 5));
		Assert.True(Play.Loaded("Menu"));
		Assert.Equal("Menu", Game.instance.m_gameCamera.gameObject.scene.name);
		// The loading camera must be switched off once the menu scene has taken over, or two
		// cameras would be live at once.
		Assert.False(Game.instance.m_sceneAccess.Find("LoadingCamera").activeSelf);
		Assert.True(Play.Played("Default"));
		AudioSource music = AudioManager.instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void ConfigKeepsItsDefaultsWithoutAFileOrWithABrokenOne()
	{
		string data = Play.NewDataPath();
		Host.Start(data, 1);
		// With no config file the defaults are 60 frames per second, no vertical sync and full
		// music volume.
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(1.0f, Config.instance.GetMusicVolume());

		// The XML is cut off mid-element, so parsing fails; the second start must get past that
		// and keep the defaults rather than stop.
		File.WriteAllText(Path.Combine(data, "config.xml"), "<ConfigData><m_fps>Low");
		Host.Start(data, 1);
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void MainMenuVisitsTheWebsiteShowsTheIntroAndQuits()
	{
		Play.ToMenu();
		Host.Press("Space");
		// Opening the website is seen only through the engine log entry that the call leaves.
		Assert.Contains("OpenURL http://www.studio-site.example", Engine.log);

		Host.Press("Tab");
		Assert.True(Play.RunUntil(() => Play.Shows("PageLogo"), 2));
		// The logo page replaces the main page rather than opening over it.
		Assert.False(Play.IsOpen("PageMain"));
		Host.Press("Return");
		Assert.True(Play.RunUntil(() => Play.Shows("PageMain"), 5));

		string config = Path.Combine(Application.persistentDataPath, "config.xml");
		// Escape only sets the quit request; the config file appears once Engine.Quit has run, not
		// at the key press.
		Assert.False(File.Exists(config));
		Host.Press("Escape");
		Assert.True(Engine.quitRequested);
		Engine.Quit();
		Assert.True(File.Exists(config));
	}

	[Fact]
	public void PauseStopsTheFramesAndSavesTheConfig()
	{
		Play.ToGame();
		Host.Run(5);
		Transform villager = Characters.instance.m_characters[0].transform;
		Vector3 position = villager.position;
		float time = Time.time;
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "config.xml")));

		Engine.Pause(true);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "config.xml")));
		// Assert.Equal compares through Equals, which on Vector3 is exact per component, so any
		// movement or clock advance at all while paused fails the check.
		Host.Run(2);
		Assert.Equal(time, Time.time);
		Assert.Equal(position, villager.position);

		Engine.Pause(false);
		Host.Run(1);
		// One unpaused frame is enough for the villager to move again.
		Assert.NotEqual(position, villager.position);
	}

	[Fact]
	public void StartingAGameSwapsMenuForGameAndBeginsTheFirstEvening()
	{
		Play.ToMenu();
		Host.Press("Return");
		// The loading page must open within the first limit and give way to the game page within
		// the second.
		Assert.True(Play.RunUntil(() => Play.IsOpen("PageLoading"), 1));
		Assert.True(Play.RunUntil(() => Play.Shows("PageGame"), 5));
		Assert.False(Play.Loaded("Menu"));
		Assert.True(Play.Loaded("Game"));
		Assert.Equal("Game", Game.instance.m_gameCamera.gameObject.scene.name);
		Assert.Equal("Game", FXManager.instance.m_fxParent.gameObject.scene.name);
		Assert.Equal(Progression.Stage.Evening, Progression.instance.m_stage);
		// First evening: night 1 with 2 infected and 6 good people, 8 villagers in all.
		Assert.Equal(1, Progression.instance.m_night);
		Assert.Equal(2, Characters.instance.CountInfectedPeople());
		Assert.Equal(6, Characters.instance.CountGoodPeople());
	}

	/// <summary>
	/// Left from the morning, with Return, which there starts the next evening, pressed on the
	/// next frame: the page change that the fade carries still goes through.
	/// </summary>
	[Fact]
	public void LeavingAGameGoesBackToTheMenuAndStopsTheVoices()
	{
		Play.ToMorning();
		Host.Run(12);
		// A looping laugh voice at volume 1 and pan 0 never ends by itself, so only leaving the
		// game can stop it.
		int voice = AudioManager.instance.PlaySound(SoundID.Laugh, 1, 0, true);
		Host.Press("Escape");
		Host.Press("Return");
		Assert.True(Play.RunUntil(() => Play.Shows("PageMain"), 5));
		Assert.False(Play.Loaded("Game"));
		Assert.True(Play.Loaded("Menu"));
		Assert.False(AudioManager.instance.IsVoicePlaying(voice));
		Assert.False(AudioManager.instance.IsSoundPlaying(SoundID.Laugh));
	}
}
