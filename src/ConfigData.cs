using System;

/// <summary>
/// The player's settings, saved by Config through Storage. The initial values are the defaults kept
/// when there is no config file.
/// </summary>
[Serializable]
public class ConfigData : StorageData
{
	public FPSQuality	m_fps			= FPSQuality.High;
	public bool			m_vsynch		= false;
	public float		m_musicVolume	= 1.0f;
}
