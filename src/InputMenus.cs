using UnityEngine;

public class InputMenus : MonoBehaviourSingleton<InputMenus>
{
	/// <summary>
	/// One key a MenuAction, in MenuAction order: A and X are Return and Space, the keys GameMorning
	/// reads too.
	/// </summary>
	static readonly KeyCode[]	m_keys	= { KeyCode.Return, KeyCode.Escape, KeyCode.Space, KeyCode.Tab, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.P };

	bool[]				m_pressed;

	public void OnInit()
	{
		m_pressed = new bool[(int)MenuAction.Count];
	}

	public void OnUpdate()
	{
		for (int i = 0; i < (int)MenuAction.Count; i++)
			m_pressed[i] = Input.GetKeyDown(m_keys[i]);
	}

	public bool IsActionPressed(MenuAction action)
	{
		return action != MenuAction.None && m_pressed[(int)action];
	}
}
