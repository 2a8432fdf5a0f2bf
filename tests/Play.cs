/*
 * Drives the example game the way a player would: it starts the host on a new temporary data
 * directory, presses keys, and steps the engine until a condition holds. RunUntil is the shared
 * loop, and ToMenu, ToGame and ToMorning build on each other in that order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the example's scenes as a player would.
/// </summary>
static class Play
{
	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "village-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		// Steps by the host's frame time until the condition holds or the time budget runs out,
		// then returns the condition's final value.
		for (float t = 0; t < seconds && !condition(); t += Host.FrameTime())
			Engine.Step(Host.FrameTime());
		return condition();
	}

	public static bool IsOpen(string page)
	{
		return UnityEngine.Object.FindObjectsOfType<UIPage>().Any(p => p.name == page);
	}

	public static bool Shows(string page)
	{
		// A page counts as shown only after any fade has finished.
		return IsOpen(page) && !Fade.instance.IsFading();
	}

	public static bool Loaded(string scene)
	{
		return SceneManager.GetSceneByName(scene).isLoaded;
	}

	public static bool Played(string clip)
	{
		return Engine.log.Contains("play " + clip);
	}

	public static string Text()
	{
		// Null means the text element is disabled, which keeps hidden text apart from empty text.
		return PageGame.instance.m_text.enabled ? PageGame.instance.m_text.text : null;
	}

	public static void ToMenu(int seed = 1)
	{
		Host.Start(NewDataPath(), seed);
		RunUntil(() => Shows("PageMain"), 5);
	}

	public static void ToGame(int seed = 1)
	{
		ToMenu(seed);
		Host.Press("Return");
		RunUntil(() => Shows("PageGame"), 5);
	}

	public static void ToMorning(int seed = 1)
	{
		ToGame(seed);
		RunUntil(() => Progression.instance.m_stage == Progression.Stage.Night, 15);
		Host.Press("Shift+S");
		RunUntil(() => Progression.instance.m_stage == Progression.Stage.Morning, 5);
	}

	public static GFCharacterController.Stance Stance(Character character)
	{
		return character.GetComponent<GFCharacterController>().m_stance;
	}
}
