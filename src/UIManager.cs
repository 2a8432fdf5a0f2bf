/*
 * Keeps the UI pages as a stack: OnInit finds all UIPage children, inactive ones too, and hides
 * them. OpenPage shows a page found by its object name and pushes it, and ClosePage pops the top
 * one. OnUpdate updates only the top page and runs that page's enabled navigator actions whose
 * buttons are pressed. Those actions may change, open or close pages, message the page, send a
 * command to App or quit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the pages under the UI object. The open pages are a stack: the top one is updated and
/// answers the navigator.
/// </summary>
public class UIManager : MonoBehaviourSingleton<UIManager>
{
	public float		m_fadeDuration	= 0.4f;

	UIPage[]			m_pages;
	List<UIPage>		m_openPages		= new List<UIPage>();

	public void OnInit()
	{
		m_pages = GetComponentsInChildren<UIPage>(true);
		foreach (UIPage page in m_pages)
			page.gameObject.SetActive(false);
	}

	/// <summary>
	/// With fadeOut the change waits for the screen to be black.
	/// </summary>
	public void ChangePage(string name, bool fadeOut, bool fadeIn)
	{
		// With fadeOut the old pages stay open until Fade calls back, when the screen is black.
		if (fadeOut)
			MonoBehaviourSingleton<Fade>.instance.FadeOut(m_fadeDuration, () => DoChangePage(name, fadeIn));
		else
			DoChangePage(name, fadeIn);
	}

	void DoChangePage(string name, bool fadeIn)
	{
		while (m_openPages.Count > 0)
			ClosePage();
		OpenPage(name);
		if (fadeIn)
			MonoBehaviourSingleton<Fade>.instance.FadeIn(m_fadeDuration, null);
	}

	public void OpenPage(string name)
	{
		// The name must match a page's object name, and OnInit must have run.
		UIPage page = Array.Find(m_pages, p => p.name == name);
		page.gameObject.SetActive(true);
		m_openPages.Add(page);
		page.OnOpen();
	}

	public void ClosePage()
	{
		UIPage page = m_openPages[m_openPages.Count - 1];
		m_openPages.RemoveAt(m_openPages.Count - 1);
		page.OnClose();
		page.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns whether a navigator command ran.
	/// </summary>
	public bool OnUpdate()
	{
		if (m_openPages.Count == 0)
			return false;
		UIPage page = m_openPages[m_openPages.Count - 1];
		page.OnUpdate();
		if (!InputMenus.instance)
			return false;

		bool ran = false;
		// Every pressed action runs, and all of them come from the page that was on top before any
		// ran.
		foreach (NavigatorAction action in page.m_navigator)
		{
			// Each button needs a MenuAction member of the same name, or Enum.Parse throws.
			MenuAction menuAction = (MenuAction)Enum.Parse(typeof(MenuAction), action.m_button.ToString());
			if (action.m_enabled && InputMenus.instance.IsActionPressed(menuAction))
			{
				RunCommand(page, action);
				ran = true;
			}
		}
		return ran;
	}

	void RunCommand(UIPage page, NavigatorAction action)
	{
		switch (action.m_command)
		{
		case NavigatorCommand.ChangePage:		ChangePage(action.m_param, true, true); break;
		case NavigatorCommand.ChangePageFast:	ChangePage(action.m_param, false, false); break;
		case NavigatorCommand.OpenPage:			OpenPage(action.m_param); break;
		case NavigatorCommand.ClosePage:		ClosePage(); break;
		case NavigatorCommand.PageCommand:		page.SendMessage(action.m_param); break;
		case NavigatorCommand.GameCommand:		App.instance.Command(action.m_param); break;
		case NavigatorCommand.QuitApp:			Application.Quit(); break;
		}
	}
}
