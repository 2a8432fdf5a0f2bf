using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade: level 1 is black, 0 is clear.
/// </summary>
public class Fade : MonoBehaviourSingleton<Fade>
{
	public Image	m_image;

	float			m_level;
	float			m_target;
	float			m_speed;
	bool			m_fading;
	Action			m_callback;

	public void SetFade(float level)
	{
		m_level = level;
		m_fading = false;
		m_callback = null;
		ApplyLevel();
	}

	public void FadeOut(float duration, Action callback)
	{
		StartFade(1.0f, duration, callback);
	}

	public void FadeIn(float duration, Action callback)
	{
		StartFade(0.0f, duration, callback);
	}

	/// <summary>
	/// A request toward the end already being faded to goes on from where it is and keeps the first
	/// callback, since callers such as GameNight ask every frame. A fade that carries a callback,
	/// such as a page change, is not turned back.
	/// </summary>
	void StartFade(float target, float duration, Action callback)
	{
		if (m_fading && (m_target == target || m_callback != null))
			return;
		m_target = target;
		m_speed = 1.0f / duration;
		m_callback = callback;
		m_fading = true;
	}

	public bool IsFading()
	{
		return m_fading;
	}

	void Update()
	{
		if (!m_fading)
			return;
		m_level = Mathf.MoveTowards(m_level, m_target, m_speed * Time.deltaTime);
		ApplyLevel();
		if (m_level == m_target)
		{
			m_fading = false;
			Action callback = m_callback;
			m_callback = null;
			if (callback != null)
				callback();
		}
	}

	void ApplyLevel()
	{
		Color color = m_image.color;
		color.a = m_level;
		m_image.color = color;
	}
}
