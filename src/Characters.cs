using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The villagers, the Character objects under this one in order, and the rules counted over them.
/// </summary>
public class Characters : MonoBehaviourSingleton<Characters>
{
	public int					m_infectedCount				= 2;
	public Material				m_sickMaterial;
	/// <summary>
	/// Distance between neighbours in a circle formation.
	/// </summary>
	public float				m_circleSpacing				= 1.5f;
	public float				m_walkerCoolDownMin			= 20.0f;
	public float				m_walkerCoolDownMax			= 60.0f;
	/// <summary>
	/// The game is lost at this many wrong shots, or with this many good people or fewer left.
	/// </summary>
	public int					m_failAtShotPeopleCount		= 3;
	public int					m_failAtLastPeopleCount		= 2;

	[System.NonSerialized]
	public List<Character>		m_characters;
	[System.NonSerialized]
	public int					m_failedShotCount;

	/// <summary>
	/// The Game scene is loaded anew for each session, so this is the start of a game: the infected
	/// are picked here.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		m_characters = new List<Character>(GetComponentsInChildren<Character>());
		List<Character> picks = new List<Character>(m_characters);
		GFRandom.Shuffle(picks);
		for (int i = 0; i < m_infectedCount; i++)
			picks[i].m_infected = true;
	}

	public float GetCircleFormationRadius()
	{
		return m_characters.Count * m_circleSpacing / (2.0f * Mathf.PI);
	}

	/// <summary>
	/// Every character but skipIndex (-1 skips none) at even places on the circle, facing its
	/// center, idle.
	/// </summary>
	public void MoveInCircleFormation(Transform center, float radius, int skipIndex)
	{
		int count = (skipIndex == -1) ? m_characters.Count : m_characters.Count - 1;
		int place = 0;
		for (int i = 0; i < m_characters.Count; ++i)
		{
			if (i == skipIndex)
				continue;
			Vector3 dir = GFMath.GetDirFromAngle(360.0f * place / count);
			place++;
			Character character = m_characters[i];
			character.transform.position = center.position + dir * radius;
			character.transform.rotation = Quaternion.LookRotation(-dir);
			character.DoIdleTask();
		}
	}

	public void RemoveCharacter(int index)
	{
		Character character = m_characters[index];
		m_characters.RemoveAt(index);
		Destroy(character.gameObject);
	}

	public int CountInfectedPeople()
	{
		return CountLivingPeople(true);
	}

	public int CountGoodPeople()
	{
		return CountLivingPeople(false);
	}

	int CountLivingPeople(bool infected)
	{
		int count = 0;
		foreach (Character character in m_characters)
		{
			if (!character.IsDead() && character.m_infected == infected)
				count++;
		}
		return count;
	}

	/// <summary>
	/// The index of the character nearest the middle of the main camera's view, within maxAngle
	/// degrees of its forward on the ground plane, or -1. Dead ones count too.
	/// </summary>
	public int GetCharacterInFocus(float maxAngle)
	{
		Transform view = Camera.main.transform;
		float viewAngle = GFMath.GetAngleFromPos(view.forward.x, view.forward.z);
		int found = -1;
		float nearest = maxAngle;
		for (int i = 0; i < m_characters.Count; ++i)
		{
			Vector3 offset = m_characters[i].transform.position - view.position;
			float angle = Mathf.Abs(GFMath.AngleDif(GFMath.GetAngleFromPos(offset.x, offset.z), viewAngle));
			if (angle < nearest)
			{
				nearest = angle;
				found = i;
			}
		}
		return found;
	}

	public void SetCharacterMaterial(Character character, bool sick)
	{
		foreach (Renderer renderer in character.GetComponentsInChildren<Renderer>())
			renderer.sharedMaterial = sick ? m_sickMaterial : character.m_material;
	}

	public void SetWalkerCooldown()
	{
		foreach (Character character in m_characters)
			SetWalkerCooldown(character);
	}

	public void SetWalkerCooldown(Character character)
	{
		character.m_walkerCoolDown = Random.Range(m_walkerCoolDownMin, m_walkerCoolDownMax);
	}

	/// <summary>
	/// The night's kill, once a night: while nobody is outside, a house with exactly two living
	/// people inside, one infected, loses the other.
	/// </summary>
	public void CheckKill()
	{
		Progression progression = MonoBehaviourSingleton<Progression>.instance;
		if (progression.m_killCharacter != -1 || MonoBehaviourSingleton<Setup>.instance.m_outsidePeople > 0)
			return;
		for (int house = 0; house < MonoBehaviourSingleton<Setup>.instance.GetHousesCount(); ++house)
		{
			List<Character> inside = m_characters.FindAll(c => c.IsInside() && c.m_chosenHouse == house && !c.IsDead());
			if (inside.Count == 2 && inside[0].m_infected != inside[1].m_infected)
			{
				Character victim = inside[0].m_infected ? inside[1] : inside[0];
				victim.m_killed = true;
				progression.m_killHouse = house;
				progression.m_killCharacter = victim.FindIndex();
				Debug.Log("Kill in house " + house + ": " + victim.name);
				return;
			}
		}
	}
}
