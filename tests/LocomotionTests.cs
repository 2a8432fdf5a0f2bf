/*
 * Tests character movement by building objects with a CharacterController and Animator, stepping
 * the engine in fixed time steps, and then checking position, yaw, Animator values and stance. The
 * player tests reset the engine, add a main camera and the player, and run two frames before
 * setting any input. The jump test skips the player controller and calls the character's per-frame
 * methods itself, in a fixed order.
 */
using UnityEngine;
using Xunit;

public class LocomotionTests
{
	static GameObject Body(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<CharacterController>();
		o.AddComponent<Animator>();
		return o;
	}

	static GFCharacter Player(float y)
	{
		Engine.Reset();
		GameObject o = new GameObject("cam");
		o.tag = "MainCamera";
		o.AddComponent<Camera>();
		o = Body("player");
		o.transform.position = Vector3.up * y;
		GFCharacter c = o.AddComponent<GFCharacter>();
		o.AddComponent<GFPlayerController>();
		Run(2);
		return c;
	}

	static void Run(int frames, float dt = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(dt);
	}

	static float Yaw(Component c)
	{
		// Clamping to -180..180 makes a yaw of zero compare as 0 rather than 360.
		return GFMath.AngleClamp180(c.transform.eulerAngles.y);
	}

	[Fact]
	public void PlayerWalksAlongTheCameraView()
	{
		GFCharacter c = Player(0);
		Vector3 p = new Vector3(1.2f, 0, 0);
		// Yaw 90 points the camera's forward along +x, so forward input should end at x 1.2; the
		// 30 degree pitch leaves y at zero.
		Camera.main.transform.rotation = Quaternion.Euler(30, 90, 0);
		Engine.SetAxis("KMoveV", 1);
		Run(10);
		Assert.True(c.IsMoving() && c.GetComponent<Animator>().GetBool("Move"));
		Assert.True(c.transform.position == p);
		Engine.SetAxis("KMoveV", 0);
		Run(2);
		Assert.True(!c.IsMoving() && c.transform.position == p);
	}

	[Fact]
	public void PlayerTurnsTowardTheInput()
	{
		GFCharacter c = Player(0);
		Engine.SetAxis("KMoveH", 1);
		Run(1);
		// Each 0.1 s frame turns 45 degrees: one frame gives 45, three give 90, and the turn stops
		// at the input direction.
		Assert.Equal(45, Yaw(c), 3);
		Run(2);
		Assert.Equal(90, Yaw(c), 3);
		Engine.SetAxis("KMoveH", 0);
		Engine.SetAxis("KMoveV", 1);
		Run(1);
		Assert.Equal(45, Yaw(c), 3);
		Run(2);
		Assert.Equal(0, Yaw(c), 3);
	}

	[Fact]
	public void PlayerFallsAndLands()
	{
		GFCharacter c = Player(3);
		Assert.True(c.IsFalling() && c.transform.position.y < 3);
		for (int i = 0; i < 100 && c.IsFalling(); i++)
			Run(1, 0.05f);
		Assert.Equal(GFCharacter.Stance.Land, c.m_stance);
		Assert.Equal(0, c.transform.position.y);
		// Land lasts less than eleven 0.05 s steps (0.55 s) before the character returns to Guard.
		Run(11, 0.05f);
		Assert.Equal(GFCharacter.Stance.Guard, c.m_stance);
		c.transform.position = new Vector3(0, 3, 0);
		Engine.SetAxis("KMoveV", 1);
		for (int i = 0; i < 100 && c.transform.position.y > 0; i++)
			Run(1, 0.05f);
		// With forward input held, the character is expected to be in Guard one step after
		// touchdown.
		Run(1, 0.05f);
		Assert.Equal(GFCharacter.Stance.Guard, c.m_stance);
	}

	[Fact]
	public void CharacterJumpsFromStandingAndLands()
	{
		Engine.Reset();
		GameObject o = Body("jumper");
		GFCharacter c = o.AddComponent<GFCharacter>();
		string stances = "";
		for (int i = 0; i < 100; i++)
		{
			Engine.Step(0.05f);
			c.ResetLocomotion();
			c.SetMovement(Vector3.forward, 0, 0, false, false, false);
			c.SetJump(i == 5);
			c.ComputeLocomotion();
			// Appends a stance only when it changes, starting at the jump frame.
			if (i >= 5 && !stances.EndsWith(c.m_stance.ToString()))
				stances += " " + c.m_stance;
		}
		Assert.Equal(" JumpStart Jump Fall Land Guard", stances);
		Assert.Equal(0, o.transform.position.y);
	}

	[Fact]
	public void ControllerWalksOnlyInWalk()
	{
		Engine.Reset();
		GameObject o = Body("npc");
		GFCharacterController c = o.AddComponent<GFCharacterController>();
		Run(3);
		Assert.True(o.transform.position == Vector3.zero);
		c.m_stance = GFCharacterController.Stance.Walk;
		Run(5);
		// Five 0.1 s steps at speed 1.2 give 0.6 along z, which matches the Animator's Speed
		// value.
		Assert.True(o.transform.position == new Vector3(0, 0, 0.6f));
		Assert.Equal(1.2f, o.GetComponent<Animator>().GetFloat(Animator.StringToHash("Speed")), 1);
		c.m_direction = Vector3.right;
		Run(5);
		Assert.Equal(90, Yaw(c), 3);
		// The full 0.6 lies along x, so the test expects movement to follow the new direction from
		// the first step while the body turns.
		Assert.Equal(0.6f, o.transform.position.x, 3);
	}
}
