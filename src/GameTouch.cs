using UnityEngine;

/// <summary>
/// A touch or click that began this frame. m_fingerId is -1 for the mouse.
/// </summary>
public class GameTouch
{
	public int			m_fingerId;
	public Vector2		m_position;

	public GameTouch(int fingerId, Vector2 position)
	{
		m_fingerId = fingerId;
		m_position = position;
	}
}
