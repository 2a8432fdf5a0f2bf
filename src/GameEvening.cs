/*
 * Runs the evening phase. OnStart gathers the characters in a circle at the meeting point, starts
 * the orbiting evening camera, advances the night counter and shows the night info. OnUpdate,
 * called each frame from outside, then counts down in two steps chosen by m_leaving. The first
 * expiry sends each character to a random house and restarts the timer at 7 seconds. The second
 * expiry fades out, and NextStage hands over to GameNight.
 */
using UnityEngine;

public class GameEvening : MonoBehaviourSingleton<GameEvening>
{
    float m_timer = 0f;
    bool m_leaving = false;
	public float m_meetingRadius = 4f; 

	protected override void Awake()
	{
		base.Awake();
	}

	public void OnStart()
	{
        Debug.Log("Start Evening");
		MonoBehaviourSingleton<Progression>.instance.m_stage = Progression.Stage.Evening;

		Transform meetingPoint = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("EveningMeetingPoint").transform;
        float radius = MonoBehaviourSingleton<Characters>.instance.GetCircleFormationRadius();
        MonoBehaviourSingleton<Characters>.instance.MoveInCircleFormation(meetingPoint, radius, -1);

        GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("EveningCamera");
		RotatingCamera rotatingCamera = o.GetComponent<RotatingCamera>();
		rotatingCamera.m_active = true;
		rotatingCamera.m_angle = Random.Range(0, 360);
		rotatingCamera.m_origin = meetingPoint;
		// The camera orbits half a unit outside the character circle.
		rotatingCamera.m_radius = radius + 0.5f;

		// Read before m_night is incremented. On the first evening m_night is 0, so the wait is 4
		// seconds instead of 3.
		bool firstNight = MonoBehaviourSingleton<Progression>.instance.m_night == 0;
        m_timer = firstNight ? 4 : 3;
		m_leaving = false;
		MonoBehaviourSingleton<Progression>.instance.m_night++;

        PageGame.instance.ShowText(MonoBehaviourSingleton<Progression>.instance.GetNightInfo());

        if (firstNight)
        {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySound(SoundID.VoiceNoPanic, 1, 0);
        }

        // Reset here; GameNight.OnStart later sets it to the character count.
        MonoBehaviourSingleton<Setup>.instance.m_outsidePeople = 0;

		MonoBehaviourSingleton<Setup>.instance.SetLighting(1);
		MonoBehaviourSingleton<Fade>.instance.FadeIn(0.4f, null);
	}

	public void OnEnd()
	{
		GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("EveningCamera");
		o.GetComponent<RotatingCamera>().m_active = false;
	}

	public void OnUpdate()
	{
        // Only the frame where the timer drops below zero acts. After the second expiry the timer
        // stays negative, so this branch is not entered again.
        if (m_timer > 0)
        {
            m_timer -= Time.deltaTime;
            if (m_timer < 0)
            {
                if (!m_leaving)
                {
                    GoToHouses();
                    m_leaving = true;
                    m_timer = 7.0f;

                    PageGame.instance.HideText();
                }
                else
                {
                	MonoBehaviourSingleton<Fade>.instance.FadeOut(1f, NextStage);
                }
			}
		}
	}

	void NextStage()
	{
		OnEnd();
		MonoBehaviourSingleton<GameNight>.instance.OnStart();
	}

	void GoToHouses()
	{
		for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
		{
			Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
			// The integer Random.Range excludes its upper bound, so with 5 houses the index is 0
			// to 4. Several characters may pick the same house.
			int houseIndex = Random.Range(0, MonoBehaviourSingleton<Setup>.instance.GetHousesCount());
			Debug.Log(character.FindIndex() + " going to house " + houseIndex);
			HouseSetup house = MonoBehaviourSingleton<Setup>.instance.m_houses[houseIndex];

			// GameNight.OnStart reads this to send each character into its house.
			character.m_chosenHouse = houseIndex;
			character.DoGoToTargetTask(house.m_pathPoint, null);
		}
	}
}
