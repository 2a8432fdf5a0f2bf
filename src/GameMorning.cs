/*
 * Runs the morning phase, in which the player chooses whom to shoot. OnStart falls back to house 0
 * and character 0 when the night recorded no kill, gathers everyone at that house's meeting point,
 * and calls Intro to walk the victim out. When the victim reaches the group, the stage becomes
 * Choose. In Choose, OnUpdate tests the win and loss conditions each frame and otherwise lets
 * Space shoot the focused character. Shots and outros run as coroutines that hold m_stage at Wait
 * until they finish. After Win or Lost, Return ends the session through Game; during Choose,
 * Return moves on to GameEvening.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMorning : MonoBehaviourSingleton<GameMorning>
{
    /// <summary>
    /// In OnUpdate, Wait ignores all input, Choose allows shooting, and Win and Lost wait only for
    /// Return.
    /// </summary>
    enum Stage
    {
        Wait = 0,
        Choose,
        Win,
        Lost
    }

    Stage m_stage;
    /// <summary>
    /// Set by ShootCharacter and read by OutroShot to pick its text and stances.
    /// </summary>
    bool m_goodShot;

	protected override void Awake()
	{
		base.Awake();
	}

	public void OnStart()
	{
        Debug.Log("Start Morning");
        MonoBehaviourSingleton<Progression>.instance.m_stage = Progression.Stage.Morning;

        // A value of -1 means no kill was recorded during the night, for example when the night
        // was skipped with Shift+S. The fallback to 0 makes the morning use house 0 and character
        // 0 as the victim.
        if (MonoBehaviourSingleton<Progression>.instance.m_killHouse == -1)
        {
            MonoBehaviourSingleton<Progression>.instance.m_killHouse = 0;
        }
        if (MonoBehaviourSingleton<Progression>.instance.m_killCharacter == -1)
        {
            MonoBehaviourSingleton<Progression>.instance.m_killCharacter = 0;
        }

        int houseIndex = MonoBehaviourSingleton<Progression>.instance.m_killHouse;
        int deadManIndex = MonoBehaviourSingleton<Progression>.instance.m_killCharacter;

        Transform meetingPoints = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("HouseMeetingPoints").transform;
        // Uses the child of HouseMeetingPoints at the kill house's index, so kill house 2 gathers
        // the group at child 2.
        Transform meetingPoint = meetingPoints.GetChild(houseIndex);
        float radius = MonoBehaviourSingleton<Characters>.instance.GetCircleFormationRadius();
        MonoBehaviourSingleton<Characters>.instance.MoveInCircleFormation(meetingPoint, radius, deadManIndex);

        GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("HouseMeetingCamera");
		RotatingCamera rotatingCamera = o.GetComponent<RotatingCamera>();
		rotatingCamera.m_active = true;
		rotatingCamera.m_angle = 0;
		rotatingCamera.m_origin = meetingPoint;

        // Actions 2 and 3 stay disabled until OnSickGuyReachedGroup turns them back on.
        PageGame.instance.EnableNavigatorAction(2, false);
        PageGame.instance.EnableNavigatorAction(3, false);
        PageGame.instance.ShowText("Early In The Morning");

        MonoBehaviourSingleton<Setup>.instance.SetLighting(0);
		MonoBehaviourSingleton<Fade>.instance.FadeIn(1f, null);

        // Intro sets Wait, so a Choose, Win or Lost left over from an earlier morning takes no
        // action before the victim arrives.
        Intro();
	}

	public void OnEnd()
	{
		GameObject o = MonoBehaviourSingleton<Game>.instance.m_sceneAccess.Find("HouseMeetingCamera");
		o.GetComponent<RotatingCamera>().m_active = false;

        // RemoveCharacter shifts later entries down, so --i checks the same index again. For
        // example, if characters 1 and 2 are dead, 1 is removed and the old 2, now at 1, is
        // checked next.
        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (character.IsDead())
            {
                MonoBehaviourSingleton<Characters>.instance.RemoveCharacter(i);
                --i;
            }
        }
	}

	public void OnUpdate()
	{
        switch (m_stage)
        {
            case Stage.Choose:
                // Win is tested first, so clearing all infected wins even if a loss threshold is
                // also met. Each outro sets Wait before its first yield, so it is started only
                // once.
                if (MonoBehaviourSingleton<Characters>.instance.CountInfectedPeople() == 0)
                {
                    StartCoroutine("OutroWon");
                }                
                else if (MonoBehaviourSingleton<Characters>.instance.m_failedShotCount >= MonoBehaviourSingleton<Characters>.instance.m_failAtShotPeopleCount 
                    || MonoBehaviourSingleton<Characters>.instance.CountGoodPeople() <= MonoBehaviourSingleton<Characters>.instance.m_failAtLastPeopleCount)
                {
                    // Loss occurs when the failed shots reach m_failAtShotPeopleCount or the good
                    // people drop to m_failAtLastPeopleCount. With a threshold of 3, the third
                    // wrong shot loses.
                    StartCoroutine("OutroLost");
                }
                else
                {
                    int characterInFocus = MonoBehaviourSingleton<Characters>.instance.GetCharacterInFocus(30);
                    if (characterInFocus != -1)
                    {
                        Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[characterInFocus];
                        // A dead character in focus neither talks nor can be shot again.
                        if (!character.IsDead())
                        {
                            character.DoStanceTask(GFCharacterController.Stance.Talk);
                            if (Input.GetKeyDown(KeyCode.Space))
                            {
                                ShootCharacter(characterInFocus);
                            }
                        }
                    }
                    // Left Shift with L or W forces the lose or win outro.
                    if (Input.GetKey(KeyCode.LeftShift))
                    {
                        if (Input.GetKeyDown(KeyCode.L))
                        {
                            StartCoroutine("OutroLost");
                        }
                        if (Input.GetKeyDown(KeyCode.W))
                        {
                            StartCoroutine("OutroWon");
                        }
                    }
                    // Return ends the morning without a shot and starts the evening.
                    if (Input.GetKeyDown(KeyCode.Return))
                    {
                        NextStage();
                    }
                }
                break;
            case Stage.Win:
            case Stage.Lost:
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    // Set to Wait first, so later Return presses do not call FinishGameSession
                    // again.
                    m_stage = Stage.Wait;
                    MonoBehaviourSingleton<Game>.instance.FinishGameSession();
                }
                break;
        }
    }

	void NextStage()
	{
        m_stage = Stage.Wait;
        OnEnd();
        MonoBehaviourSingleton<GameEvening>.instance.OnStart();
	}

    void ShootCharacter(int ci)
    {
        // Leaves Choose at once, so no second shot can happen before OutroShot completes.
        m_stage = Stage.Wait;
        Debug.Log("Shoot " + ci);

        MonoBehaviourSingleton<AudioManager>.instance.PlaySound(SoundID.GunShot);

        Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[ci];
        character.DoStanceTask(GFCharacterController.Stance.DieShot);
        character.m_shot = true;
        // Only an infected target gets its material swapped when it dies.
        if (character.m_infected)
        {
            MonoBehaviourSingleton<Characters>.instance.SetCharacterMaterial(character, true);
        }

        // A shot is good only if the target is infected. Each wrong shot raises the count that
        // feeds the loss check.
        m_goodShot = character.m_infected;
        if (!m_goodShot)
        {
            MonoBehaviourSingleton<Characters>.instance.m_failedShotCount++;
        }
        StartCoroutine("OutroShot");
    }

    void Intro()
    {
        m_stage = Stage.Wait;

        int houseIndex = MonoBehaviourSingleton<Progression>.instance.m_killHouse;
        int deadManIndex = MonoBehaviourSingleton<Progression>.instance.m_killCharacter;
        Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[deadManIndex];
        if (!character.m_killed)
        {
            character.m_killed = true;
        }
        
        HouseSetup house = MonoBehaviourSingleton<Setup>.instance.m_houses[houseIndex];

        // The victim's material is swapped before it is shown.
        MonoBehaviourSingleton<Characters>.instance.SetCharacterMaterial(character, true);

        // The victim is placed inside the house and then walks to the path point. Arriving there
        // triggers OnSickGuyReachedGroup.
        character.TeleportToTarget(house.m_insidePoint);
        character.DoGoToTargetTask(house.m_pathPoint, OnSickGuyReachedGroup);
    }

    void OnSickGuyReachedGroup()
    {
        Debug.Log("reached group");
        PageGame.instance.HideText();

        int deadManIndex = MonoBehaviourSingleton<Progression>.instance.m_killCharacter;
        Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[deadManIndex];
        character.DoStanceTask(GFCharacterController.Stance.DieSick);

        // Names starting with "M_" get the male death sound; all other names get the female one.
        bool man = character.name.StartsWith("M_");
        MonoBehaviourSingleton<AudioManager>.instance.PlaySound(man ? SoundID.DieSickM : SoundID.DieSickF, 1, 0);

        // Shooting is allowed only from this point, together with navigator actions 2 and 3.
        m_stage = Stage.Choose;
        PageGame.instance.EnableNavigatorAction(2, true);
        PageGame.instance.EnableNavigatorAction(3, true);
    }

    /// <summary>
    /// Each living character reacts in turn with a random gap of 0.02 to 0.2 seconds. With 10
    /// characters a wave lasts 0.2 to 2 seconds. After a pause of 1 second a second wave returns
    /// them to idle.
    /// </summary>
    IEnumerator OutroShot()
    {
        m_stage = Stage.Wait;

        PageGame.instance.ShowText(m_goodShot ? "Well Done!" : "Oh, No!");

        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (!character.IsDead())
            {
                // After a good shot the others play DieSick; after a wrong shot they play Talk.
                character.DoStanceTask(m_goodShot ? GFCharacterController.Stance.DieSick : GFCharacterController.Stance.Talk);
                float time = Random.Range(0.02f, 0.2f);
                yield return new WaitForSeconds(time);
            }
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (!character.IsDead())
            {
                character.DoIdleTask();
                float time = Random.Range(0.02f, 0.2f);
                yield return new WaitForSeconds(time);
            }
        }
        PageGame.instance.HideText();
        // Returning to Choose makes OnUpdate re-test win and loss with the updated counts on the
        // next frame.
        m_stage = Stage.Choose;
    }

    IEnumerator OutroWon()
    {
        m_stage = Stage.Wait;

        PageGame.instance.ShowText("You Win!");

        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            // Only living characters that are not infected wave.
            if (!character.IsDead() && !character.m_infected)
            {
                character.DoStanceTask(GFCharacterController.Stance.Wave);
                float time = Random.Range(0.02f, 0.2f);
                yield return new WaitForSeconds(time);
            }
        }

        m_stage = Stage.Win;
    }

    IEnumerator OutroLost()
    {
        m_stage = Stage.Wait;

        PageGame.instance.ShowText("You Lost!");

        MonoBehaviourSingleton<AudioManager>.instance.PlaySound(SoundID.Laugh);

        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (!character.IsDead() && character.m_infected)
            {
                // The remaining infected are revealed by the material swap, one after another.
                MonoBehaviourSingleton<Characters>.instance.SetCharacterMaterial(character, true);
                character.DoIdleTask();
                float time = Random.Range(0.05f, 0.3f);
                yield return new WaitForSeconds(time);
            }
        }

        // scare round
        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (!character.IsDead() && !character.m_infected)
            {
                // All uninfected survivors panic in the same frame, unlike the staggered loops.
                character.DoStanceTask(GFCharacterController.Stance.Panic);
            }
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < MonoBehaviourSingleton<Characters>.instance.m_characters.Count; ++i)
        {
            Character character = MonoBehaviourSingleton<Characters>.instance.m_characters[i];
            if (!character.IsDead() && !character.m_infected)
            {
                // Every uninfected survivor is marked shot and dies before the stage becomes Lost.
                character.m_shot = true;
                character.DoStanceTask(GFCharacterController.Stance.DieShot);
                float time = Random.Range(0.01f, 0.1f);
                yield return new WaitForSeconds(time);
            }
        }

        m_stage = Stage.Lost;
    }
}
