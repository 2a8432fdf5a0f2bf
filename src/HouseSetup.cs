using System;
using UnityEngine;

/// <summary>
/// A house of the village: villagers walk to its path point, then in to its inside point.
/// </summary>
[Serializable]
public class HouseSetup
{
	public Transform	m_insidePoint;
	public Transform	m_pathPoint;
	[NonSerialized]
	public float		m_exitCoolDown;
	[NonSerialized]
	public int			m_insidePeople;
}
