/*
 * Runs the night phase. OnStart draws a random duration, clears the kill record to -1, resets
 * every house's counters and exit cooldown, sends each character into the house chosen in the
 * evening, and starts the night camera at the evening camera's last angle. OnUpdate ticks the
 * house cooldowns and the night clock. Once the clock passes the duration, it fades to the
 * morning, but only if a kill was recorded in Progression in the meantime. NextStage stops the
 * camera and starts GameMorning.
 */
using UnityEngine;

public class GameNight : MonoBehaviourSingleton<GameNight>
{
	/// <summary>
	/// Drawn in OnStart between m_nightDurationMin and m_nightDurationMax. With the defaults it
	/// falls between 120 and 180 seconds, for example 147.3.
	/// </summary>
	public float m_nightDuration;
    public float m_nightTime = 0.0f;
	public float m_nightDurationMin = 120f;
	public float m_nightDurationMax = 180f;
    public float m_meetingRadius = 8f; 

	protected override void Awake()
	{
		base.Awake();
	}

	public void OnStart()
	{
        Debug.Log("Start Night");
		MonoBehaviourSingleton<Progression>.instance.m_stage = Progression.Stage.Night;

		m_nightDuration = Random.Range(m_nightDurationMin, m_nightDurationMax);
		m_nightTime = 0f;

        // A value of -1 means no kill yet. OnUpdate waits for it to change, and GameMorning falls
        // back to 0 if it is still -1.
        MonoBehaviourSingleton<Progression>.instance.m_killHouse = -1;
        MonoBehaviourSingleton<Progression>.instance.m_killCharacter = -1;

        for (int i = 0; i < MonoBehaviourSingleton<Setup>.instance.GetHousesCount(); ++i)
        {
            HouseSetup house = MonoBehaviourSingleton<Setup>.instance.m_houses[i];
            // Every house starts the night with the full exit cooldown.
            house.m_exitCoolDown = MonoBehaviourSingleton<Setup>.instance.m_exitCoolDownTime;
            house.m_insidePeople = 0;
        }

        // Starts with every character counted as outside; GameEvening had set this to 0.
        MonoBehaviourSingleton<Setup>.instance.m_outsidePeople = MonoBehaviourSingleton<Characters>.instance.m_characters.Count;

        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            // Relies on the m_chosenHouse values assigned in GameEvening.GoToHouses, so the
            // evening must run first.
            character.DoInsideHouseTask(character.m_chosenHouse, true);
        }
        MonoBehaviourSingleton<Characters>.instance.SetWalkerCooldown();

		GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("NightCamera");
		RotatingCamera rotatingCamera = o.GetComponent<RotatingCamera>();
		rotatingCamera.m_active = true;

		// keep last camera angle
		rotatingCamera.m_angle = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("EveningCamera").GetComponent<RotatingCamera>().m_angle;

		MonoBehaviourSingleton<Setup>.instance.SetLighting(1);
		MonoBehaviourSingleton<Fade>.instance.FadeIn(0.4f, null);
	}

	public void OnEnd()
	{
		GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("NightCamera");
		o.GetComponent<RotatingCamera>().m_active = false;
	}

    public void UpdateHouses()
    {
        for (int i = 0; i < MonoBehaviourSingleton<Setup>.instance.GetHousesCount(); ++i)
        {
            // Stops once a cooldown is at or below zero. It can end slightly negative, for example
            // 0.01 minus a 0.016 frame gives -0.006.
            if (MonoBehaviourSingleton<Setup>.instance.m_houses[i].m_exitCoolDown > 0)
            {
                MonoBehaviourSingleton<Setup>.instance.m_houses[i].m_exitCoolDown -= Time.deltaTime;
            }
        }
    }

	public void OnUpdate()
	{
        UpdateHouses();

        m_nightTime += Time.deltaTime;

		// Without a kill the night runs past its duration, and the check repeats every frame until
		// a kill is recorded.
		if (m_nightTime > m_nightDuration)
		{
            if (MonoBehaviourSingleton<Progression>.instance.m_killCharacter != -1)
            {
                Debug.Log("Night ended in blood at " + m_nightTime + " in house " + MonoBehaviourSingleton<Progression>.instance.m_killHouse + 
                    " deadman " + MonoBehaviourSingleton<Progression>.instance.m_killCharacter +
                    " (" + MonoBehaviourSingleton<Characters>.instance.m_characters[MonoBehaviourSingleton<Progression>.instance.m_killCharacter].name + ")");
                MonoBehaviourSingleton<Fade>.instance.FadeOut(1f, NextStage);
            }
		}

        // Left Shift with T restarts the clock. Left Shift with S ends the night even without a
        // kill, and the morning then uses its fallback to house 0 and character 0.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                m_nightTime = 0f;
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                MonoBehaviourSingleton<Fade>.instance.FadeOut(1f, NextStage);
            }
        }
    }

	void NextStage()
    {
        OnEnd();
        MonoBehaviourSingleton<GameMorning>.instance.OnStart();
    }
}
