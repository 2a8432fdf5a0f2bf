using UnityEngine;

/// <summary>
/// A camera rig turning round m_origin: it stands m_radius back from it along its view, at
/// m_height, looking along its yaw m_angle. CameraManager puts the game camera at the active rig.
/// </summary>
public class RotatingCamera : MonoBehaviour
{
	[System.NonSerialized]
	public bool			m_active;
	[System.NonSerialized]
	public float		m_angle;
	public Transform	m_origin;
	public float		m_radius;
	public float		m_height	= 1.7f;
	[Tooltip("Degrees a second")]
	public float		m_speed		= 10.0f;

	void Update()
	{
		if (!m_active)
			return;
		m_angle = GFMath.AngleClamp360(m_angle + m_speed * Time.deltaTime);
		transform.rotation = Quaternion.Euler(0.0f, m_angle, 0.0f);
		transform.position = m_origin.position - transform.forward * m_radius + Vector3.up * m_height;
	}
}
