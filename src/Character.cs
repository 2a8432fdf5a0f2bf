using System;
using UnityEngine;

/// <summary>
/// A villager, walked by the GFCharacterController on its object. One task at a time: standing,
/// walking to a target, or staying in a house at night.
/// </summary>
[RequireComponent(typeof(GFCharacterController))]
public class Character : MonoBehaviour
{
	enum Task
	{
		None,
		GoToTarget,
		InsideHouse
	}

	[NonSerialized]
	public bool				m_infected;
	[NonSerialized]
	public bool				m_killed;
	[NonSerialized]
	public bool				m_shot;
	[NonSerialized]
	public int				m_chosenHouse;
	/// <summary>
	/// Seconds left inside the house before leaving it for another at night.
	/// </summary>
	[NonSerialized]
	public float			m_walkerCoolDown;
	[NonSerialized]
	public Material			m_material;

	public float			m_reachDistance		= 0.1f;

	GFCharacterController	m_controller;
	Task					m_task;
	Transform				m_target;
	Action					m_onReached;

	void Awake()
	{
		m_controller = GetComponent<GFCharacterController>();
		m_material = GetComponentInChildren<Renderer>().sharedMaterial;
	}

	public bool IsDead()
	{
		return m_killed || m_shot;
	}

	public bool IsInside()
	{
		return m_task == Task.InsideHouse;
	}

	public int FindIndex()
	{
		return MonoBehaviourSingleton<Characters>.instance.m_characters.IndexOf(this);
	}

	public void TeleportToTarget(Transform target)
	{
		transform.position = target.position;
	}

	/// <summary>
	/// Walks to the target, then idles and calls onReached, which may be null.
	/// </summary>
	public void DoGoToTargetTask(Transform target, Action onReached)
	{
		m_task = Task.GoToTarget;
		m_target = target;
		m_onReached = onReached;
		m_controller.m_stance = GFCharacterController.Stance.Walk;
	}

	public void DoStanceTask(GFCharacterController.Stance stance)
	{
		m_task = Task.None;
		m_controller.m_stance = stance;
	}

	public void DoIdleTask()
	{
		DoStanceTask(GFCharacterController.Stance.Idle);
	}

	/// <summary>
	/// The night's task. Entering walks by the house's path point in to its inside point; leaving
	/// walks out to the path point and on into another house picked at random.
	/// </summary>
	public void DoInsideHouseTask(int houseIndex, bool enter)
	{
		m_chosenHouse = houseIndex;
		HouseSetup house = MonoBehaviourSingleton<Setup>.instance.m_houses[houseIndex];
		if (enter)
		{
			DoGoToTargetTask(house.m_pathPoint, () => DoGoToTargetTask(house.m_insidePoint, () => EnterHouse(house)));
			return;
		}

		house.m_insidePeople--;
		MonoBehaviourSingleton<Setup>.instance.m_outsidePeople++;
		house.m_exitCoolDown = MonoBehaviourSingleton<Setup>.instance.m_exitCoolDownTime;
		MonoBehaviourSingleton<AudioManager>.instance.PlaySound2D(SoundID.DoorOpen, house.m_insidePoint.position);
		DoGoToTargetTask(house.m_pathPoint, ChangeHouse);
	}

	void EnterHouse(HouseSetup house)
	{
		m_task = Task.InsideHouse;
		house.m_insidePeople++;
		MonoBehaviourSingleton<Setup>.instance.m_outsidePeople--;
		MonoBehaviourSingleton<AudioManager>.instance.PlaySound2D(SoundID.DoorClose, house.m_insidePoint.position);
		MonoBehaviourSingleton<Characters>.instance.CheckKill();
	}

	void ChangeHouse()
	{
		MonoBehaviourSingleton<Characters>.instance.SetWalkerCooldown(this);
		DoInsideHouseTask(UnityEngine.Random.Range(0, MonoBehaviourSingleton<Setup>.instance.GetHousesCount()), true);
	}

	void Update()
	{
		if (m_task == Task.GoToTarget)
		{
			Vector3 offset = m_target.position - transform.position;
			offset.y = 0.0f;
			if (offset.magnitude > m_reachDistance)
			{
				m_controller.m_direction = offset.normalized;
				return;
			}
			// The task is cleared before the callback, which may start the next one.
			Action onReached = m_onReached;
			DoIdleTask();
			if (onReached != null)
				onReached();
		}
		else if (m_task == Task.InsideHouse && !m_killed)
		{
			m_walkerCoolDown -= Time.deltaTime;
			if (m_walkerCoolDown <= 0.0f && MonoBehaviourSingleton<Setup>.instance.m_houses[m_chosenHouse].m_exitCoolDown <= 0.0f)
				DoInsideHouseTask(m_chosenHouse, false);
		}
	}
}
