/*
 * Boots the program and drives its frame loop. Awake sets up the config, applies frame-rate
 * settings and initializes each manager in a fixed order. Start runs the game's late
 * initialization. Update calls input, UI, camera and audio once per frame while the app is not
 * paused. Pausing saves the config.
 */
using UnityEngine;
using System;

public class App : MonoBehaviourSingleton<App>
{
	[NonSerialized]
	public bool			m_appPaused;

	protected override void Awake()
	{
		base.Awake ();

		// config

		Config.instance.OnInit ();

		ApplyFpsQuality ();

		// environment vars

		if (Application.platform == RuntimePlatform.IPhonePlayer)
			System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

		// managers

		if (InputTouch.instance)
			InputTouch.instance.OnInit ();
		if (InputMenus.instance)
			InputMenus.instance.OnInit ();
		AudioManager.instance.OnInit ();
		FXManager.instance.OnInit ();
		UIManager.instance.OnInit ();
		Game.instance.OnInit ();
	}

	/// <summary>
	/// Maps the configured FPS level to Unity's target frame rate; any other enum value leaves the
	/// current rate as it is.
	/// </summary>
	public void ApplyFpsQuality()
	{
		switch (Config.instance.m_data.m_fps)
		{
		case FPSQuality.Low:		Application.targetFrameRate = 30; break;
		case FPSQuality.High:	Application.targetFrameRate = 60; break;
		case FPSQuality.Max:	Application.targetFrameRate = 1000; break;
		}
		QualitySettings.vSyncCount = (Config.instance.m_data.m_vsynch) ? 1: 0;
		QualitySettings.antiAliasing = 0;
	}

	void Start()
	{
		// Start runs after every Awake, so Game's late init sees all managers already initialized.
		Game.instance.OnLateInit ();
	}

	void OnApplicationPause(bool paused)
	{
		// While this flag is set, Update returns at once and no manager is ticked.
		m_appPaused = paused;
		if (paused)
		{
			Config.instance.SaveConfig ();
			SaveGame (0);
		}
	}

	void OnApplicationQuit()
	{
		Game.instance.OnDone ();
	}
	
	void SaveGame(int slot)
	{
	}

	void Update()
	{
		if (m_appPaused)
			return;

		if (InputTouch.instance)
			InputTouch.instance.OnUpdate();
		if (InputMenus.instance)
			InputMenus.instance.OnUpdate();

		// UI input is not processed while a screen fade is running.
		if (!Fade.instance.IsFading())
		{
			bool updated = UIManager.instance.OnUpdate();
			if (updated)
			{
			}
		}

		CameraManager.instance.OnUpdate ();
		AudioManager.instance.OnUpdate ();
	}

	public void Command(string cmd)
	{
		// SendMessage calls the method named by cmd on components of Game's GameObject.
		Game.instance.SendMessage(cmd);
	}

	public void OnBeginTouch(GameTouch touch)
	{
	}
}
