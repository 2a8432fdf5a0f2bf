// Does Unity's part: starts the Main scene, runs the frames at the app's frame rate, takes typed
// commands and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Unity ignores targetFrameRate while vSyncCount is above 0 and follows the display.
	/// </summary>
	public static float FrameTime()
	{
		return (QualitySettings.vSyncCount > 0) ? 1.0f / 60 : 1.0f / Application.targetFrameRate;
	}

	public static void Start(string dataPath, int seed)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		Engine.LoadScene("Main");
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds && !Engine.quitRequested; t += FrameTime())
			Engine.Step(FrameTime());
	}

	/// <summary>
	/// Holds the keys for one frame: "Return", "Space", "Up", "S", "Shift+S".
	/// </summary>
	public static void Press(string keys)
	{
		List<KeyCode> held = new List<KeyCode>();
		foreach (string key in keys.Split('+'))
		{
			string name = key.Trim();
			if (name.Equals("Shift", StringComparison.OrdinalIgnoreCase))
				name = "LeftShift";
			else if (Array.IndexOf(new string[] { "Up", "Down", "Left", "Right" }, name) >= 0)
				name += "Arrow";
			KeyCode code;
			if (!Enum.TryParse(name, true, out code))
			{
				Console.WriteLine("unknown key: " + key.Trim());
				return;
			}
			held.Add(code);
		}
		foreach (KeyCode key in held)
			Engine.SetKey(key, true);
		Engine.Step(FrameTime());
		foreach (KeyCode key in held)
			Engine.SetKey(key, false);
	}

	/// <summary>
	/// Runs one typed command: seconds to run, pause, resume, or keys to press.
	/// </summary>
	public static void Command(string line)
	{
		line = line.Trim();
		float seconds;
		if (line == "pause" || line == "resume")
			Engine.Pause(line == "pause");
		else if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Run(seconds);
		else if (line != string.Empty)
			Press(line);
	}

	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendFormat(CultureInfo.InvariantCulture, "-- {0:0.00}s{1} fade {2:0.00}\n", Time.time, Engine.paused ? " paused" : "", Fade.instance.m_image.color.a);
		foreach (UIPage page in UnityEngine.Object.FindObjectsOfType<UIPage>())
		{
			screen.Append("page " + page.name);
			foreach (NavigatorAction action in page.m_navigator)
			{
				if (action.m_enabled && action.m_button != NavigatorButton.None)
					screen.Append("  [" + action.m_button + "] " + action.m_command + " " + action.m_param);
			}
			screen.Append('\n');
		}
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.enabled)
				screen.Append("text: " + text.text + "\n");
		}
		if (Characters.instance)
		{
			// In the morning, the villager that GameMorning's Space would shoot.
			int inView = (Progression.instance.m_stage == Progression.Stage.Morning) ? Characters.instance.GetCharacterInFocus(30) : -1;
			for (int i = 0; i < Characters.instance.m_characters.Count; i++)
			{
				Character character = Characters.instance.m_characters[i];
				screen.AppendFormat("{0,-6} {1,-7} {2,-6} {3}{4}\n", character.name, character.GetComponent<GFCharacterController>().m_stance,
					character.GetComponent<Renderer>().sharedMaterial.name, Place(character), (i == inView) ? " in view" : "");
			}
		}
		return screen.ToString();
	}

	/// <summary>
	/// Inside a house, at a house's door, in a circle round a meeting point, or on the way.
	/// </summary>
	public static string Place(Character character)
	{
		if (character.IsInside())
			return "inside house " + character.m_chosenHouse;
		Vector3 position = character.transform.position;
		Setup setup = Setup.instance;
		for (int i = 0; i < setup.GetHousesCount(); i++)
		{
			if (GFMath.GetFlatDistance(position, setup.m_houses[i].m_pathPoint.position) < 0.5f)
				return "at house " + i;
		}
		float radius = Characters.instance.GetCircleFormationRadius() + 0.5f;
		foreach (Transform point in Game.instance.m_sceneAccess.Find("HouseMeetingPoints").transform)
		{
			if (GFMath.GetFlatDistance(position, point.position) < radius)
				return "in the circle at " + point.name;
		}
		if (GFMath.GetFlatDistance(position, Vector3.zero) < radius)
			return "in the circle";
		return string.Format(CultureInfo.InvariantCulture, "walking at ({0:0.0}, {1:0.0})", position.x, position.z);
	}
}
