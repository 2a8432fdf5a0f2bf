using UnityEngine;

/// <summary>
/// Where the session stands: the stage, the night's number and the night's kill. Each frame the
/// current stage's controller is updated, whether or not a fade runs.
/// </summary>
public class Progression : MonoBehaviourSingleton<Progression>
{
	public enum Stage
	{
		None,
		Evening,
		Night,
		Morning
	}

	[System.NonSerialized]
	public Stage	m_stage;
	[System.NonSerialized]
	public int		m_night;
	[System.NonSerialized]
	public int		m_killHouse			= -1;
	[System.NonSerialized]
	public int		m_killCharacter		= -1;

	public string GetNightInfo()
	{
		return "Night " + m_night;
	}

	void Update()
	{
		switch (m_stage)
		{
		case Stage.Evening:	MonoBehaviourSingleton<GameEvening>.instance.OnUpdate(); break;
		case Stage.Night:	MonoBehaviourSingleton<GameNight>.instance.OnUpdate(); break;
		case Stage.Morning:	MonoBehaviourSingleton<GameMorning>.instance.OnUpdate(); break;
		}
	}
}
