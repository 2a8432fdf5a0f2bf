using UnityEngine;

/// <summary>
/// The village: its houses and lightings (0 the morning's, 1 the evening's and night's).
/// </summary>
public class Setup : MonoBehaviourSingleton<Setup>
{
	public HouseSetup[]		m_houses;
	public LightingSetup[]	m_lightings;
	public Light			m_light;
	/// <summary>
	/// Seconds a house stays shut after somebody left it.
	/// </summary>
	public float			m_exitCoolDownTime	= 5.0f;

	[System.NonSerialized]
	public int				m_outsidePeople;

	public int GetHousesCount()
	{
		return m_houses.Length;
	}

	public void SetLighting(int index)
	{
		LightingSetup lighting = m_lightings[index];
		RenderSettings.ambientSkyColor = lighting.m_ambientSkyColor;
		RenderSettings.ambientEquatorColor = lighting.m_ambientEquatorColor;
		RenderSettings.ambientGroundColor = lighting.m_ambientGroundColor;
		RenderSettings.fogColor = lighting.m_fogColor;
		RenderSettings.fogDensity = lighting.m_fogDensity;
		m_light.color = lighting.m_directionalColor;
	}
}
