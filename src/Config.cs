using UnityEngine;

public class Config : MonoBehaviourSingleton<Config>
{
	const string		ConfigFile	= "config.xml";

	public ConfigData	m_data		= new ConfigData();

	/// <summary>
	/// Loads into a copy, since Storage may replace it with a result that fails to load; the defaults
	/// stay when there is no file or it doesn't load.
	/// </summary>
	public void OnInit()
	{
		ConfigData data = new ConfigData();
		if (Storage.Load(ref data, ConfigFile))
			m_data = data;
	}

	public float GetMusicVolume()
	{
		return m_data.m_musicVolume;
	}

	public void SaveConfig()
	{
		Storage.Save(ref m_data, ConfigFile);
	}
}
