/*
 * Moves a character with a CharacterController and drives its Animator. A driver calls
 * ResetLocomotion, SetMovement and SetJump, then ComputeLocomotion once per frame.
 * ComputeLocomotion starts from the controller's measured velocity. In order, it updates the
 * grounded state, turns the character, sets horizontal speed, and runs the Stance state machine
 * through jumps, falls and landings. Each step reads the stance left by the step before it. It
 * then adds gravity, moves the controller and sends the stance to the Animator as an integer.
 */
using UnityEngine;

public class GFCharacter : MonoBehaviour
{
	/// <summary>
	/// The integer value goes to the Animator's "Stance" parameter, so enum values must match the
	/// animator's states.
	/// </summary>
	public Stance			m_stance;

	bool					m_rotate;
	Vector3					m_direction;
	float					m_movev;
	float					m_moveh;
	bool					m_move;
	bool					m_strafe;
	bool					m_crouch;
	bool					m_run;
	bool					m_jump;
	/// <summary>
	/// Stays true for m_noGroundedDelay seconds after contact is lost, so brief bumps do not
	/// trigger a fall.
	/// </summary>
	bool					m_isGrounded;
	float					m_noGroundedTime;
	float					m_jumpTime;
	/// <summary>
	/// Height at which the fall started; StartLanding uses it to choose the landing stance.
	/// </summary>
	float					m_fallFromY;
	float					m_landTime;
	Vector3					m_velocity;
	Animator				m_animator;
	int						m_animParamStance;
	int						m_animParamMove;
	int						m_animParamSpeed;
	int						m_animParamH;
	int						m_animParamV;
	CharacterController		m_characterController;

	public float			m_turnSpeed			= 360.0f;
	public float			m_walkSpeed			= 1.2f;
	public float			m_runSpeed			= 3.5f;
	public float			m_strafeSpeedFactor	= 0.7f;
	public float			m_speedDampTime		= 0.1f;
	public float			m_noGroundedDelay	= 0.1f;
	public float			m_jumpSpeed			= 5.0f;
	public float			m_jumpStartDuration	= 0.2f;
	public float			m_landDuration		= 0.5f;
	public float			m_gravity			= 9.8f;

	public enum Stance
	{
		Guard			= 0,
		Combat			= 1,
		Crouch			= 2,
		JumpStart		= 3,
		Jump			= 4,
		Fall			= 5,
		Land			= 6
	}

	/// <summary>
	/// Floored modulo: for positive n the result lies in [0, n) even for negative a. Example:
	/// Mod(-30, 360) = 330.
	/// </summary>
	public static float Mod(float a, float n)
	{
		return a - Mathf.Floor(a / n) * n;
	}

	/// <summary>
	/// Signed shortest angle from b to a, in [-180, 180). Example: a=10, b=350 gives -340, then
	/// Mod(-160, 360) - 180 = 20.
	/// </summary>
	public static float AngleDif(float a, float b)
	{
		float	dif;

		dif = a - b;
		dif = Mod(dif + 180.0f, 360.0f) - 180.0f;
		return dif;
	}

	void Awake()
	{
		m_animator = GetComponent<Animator> ();

		m_animParamStance	= Animator.StringToHash("Stance");
		m_animParamMove		= Animator.StringToHash("Move");
		m_animParamSpeed	= Animator.StringToHash("Speed");
		m_animParamH		= Animator.StringToHash("H");
		m_animParamV		= Animator.StringToHash("V");

		m_characterController = GetComponent<CharacterController> ();

		ResetLocomotion ();
	}

	public bool IsGrounded()
	{
		return m_isGrounded;
	}

	public bool IsStanding()
	{
		return (m_stance == Stance.Guard || m_stance == Stance.Crouch);
	}

	public bool IsMoving()
	{
		return m_move;
	}

	public bool IsRunning()
	{
		return (m_move && m_run);
	}

	public bool IsJumping()
	{
		return (m_stance == Stance.JumpStart || m_stance == Stance.Jump);
	}

	public bool IsFalling()
	{
		return (m_stance == Stance.Fall);
	}

	public void SetStance(Stance stance)
	{
		m_stance = stance;
	}

	public Vector3 GetVelocity()
	{
		return m_characterController.velocity;
	}

	public void ResetLocomotion()
	{
		m_rotate	= false;
		m_movev		= 0.0f;
		m_moveh		= 0.0f;
		m_move		= false;
		m_strafe	= false;
		m_crouch	= false;
		m_run		= false;
		m_jump		= false;
	}

	/// <summary>
	/// Without strafe, v and h are blended into one heading that the character turns to face, and
	/// it moves forward only (movev 1, moveh 0). With strafe, the heading stays as given and v and
	/// h drive forward and sideways motion. The perpendicular (z, 0, -x) is the heading's right
	/// side: forward (0,0,1) gives (1,0,0).
	/// </summary>
	public void SetMovement(Vector3 direction, float v, float h, bool strafe, bool crouch, bool run)
	{
		if (!strafe)
		{
			Vector3	perp = new Vector3(direction.z, 0.0f, -direction.x);
			m_direction			= (direction * v + perp * h).normalized;
		}
		else
			m_direction			= direction;
		m_strafe			= strafe;
		m_crouch			= crouch;
		m_run				= (run && !crouch);
		m_movev				= m_strafe ? v : 1.0f;
		m_moveh				= m_strafe ? h : 0.0f;
		m_move				= (v != 0.0f || h != 0.0f);
		m_rotate			= m_move;
	}

	public void SetJump(bool jump)
	{
		m_jump = jump;
	}

	public void ComputeLocomotion()
	{
		// Starting from the measured velocity carries the vertical speed over from frame to frame.
		m_velocity = m_characterController.velocity;

		ComputeGrounded();
		ComputeRotate();
		ComputeMove();
		ComputeJump();
		ComputeFall();

		// Gravity is added even when grounded, which keeps each Move pressing down so the
		// controller keeps reporting ground contact.
		m_velocity += Vector3.down * m_gravity * Time.deltaTime;

		m_characterController.Move(m_velocity * Time.deltaTime);
		m_animator.SetInteger (m_animParamStance, (int)m_stance);
	}

	bool ComputeGroundContact()
	{
		return m_characterController.isGrounded;
	}

	void ComputeGrounded()
	{
		bool	contact;

		contact = ComputeGroundContact();
		if (contact)
		{
			m_isGrounded	= true;
			m_noGroundedTime= 0.0f;
		}
		else
		{
			m_noGroundedTime += Time.deltaTime;
			if (m_noGroundedTime > m_noGroundedDelay)
				m_isGrounded	= false;
		}
	}

	void ComputeRotate()
	{
		if (m_rotate)
		{
			Quaternion quat = Quaternion.LookRotation (m_direction, Vector3.up);

			float angle = AngleDif (quat.eulerAngles.y, transform.eulerAngles.y);
			// Turning is twice as fast in the air.
			float speed = m_turnSpeed * (IsGrounded() ? 1.0f : 2.0f);
			float t		= angle / 180.0f;
			// Extra turn speed grows with the square of the remaining angle. At 90 degrees t is
			// 0.5, which adds 25%; at 180 degrees the speed doubles.
			speed		+= m_turnSpeed * t * t;
			float step	= speed * Time.deltaTime;

			// Rotating about the down axis by a positive step lowers the yaw. The step is
			// therefore negated for a positive angle. Capping it at the remaining angle stops the
			// turn exactly on target.
			if (angle < 0.0f)
			{
				if (step > -angle)
					step = -angle;
			}
			else
			{
				if (step > angle)
					step = angle;
				step = -step;
			}
			transform.Rotate(Vector3.down * step);
		}
	}

	public void ComputeMove()
	{
		// Horizontal velocity is rebuilt every frame; only the vertical part carries over.
		m_velocity.x = 0.0f;
		m_velocity.z = 0.0f;

		// compute crouch

		if (m_stance == Stance.Guard) {
			if (m_crouch)
				SetStance (Stance.Crouch);
		}
		else if (m_stance == Stance.Crouch) {
			if (!m_crouch)
				SetStance (Stance.Guard);
		}

		if (m_stance == Stance.Crouch)
			m_run = false;

		// update animator

		m_animator.SetBool(m_animParamMove, m_move);
		if (m_move)
		{
			float animSpeed = (m_run) ? 1.0f : 0.0f;
			m_animator.SetFloat(m_animParamSpeed, animSpeed, m_speedDampTime, Time.deltaTime);
			m_animator.SetFloat(m_animParamV, m_movev);
			m_animator.SetFloat(m_animParamH, m_moveh);

			float velocity = m_run ? m_runSpeed : m_walkSpeed;
			Vector3 perp = new Vector3(m_direction.z, 0.0f, -m_direction.x);
			// Example: a strafe with v=0, h=1 while running gives 3.5*0.7 = 2.45 sideways; plain
			// walking gives 1.2 along the heading.
			Vector3 moveVelocity = (m_direction * (velocity * m_movev)) + (perp * (velocity * m_strafeSpeedFactor * m_moveh));

			m_velocity += moveVelocity;
		}
		else
		{
			m_animator.SetFloat(m_animParamSpeed, 0.0f);
			m_animator.SetFloat(m_animParamH, 0.0f);
			m_animator.SetFloat(m_animParamV, 0.0f);
		}
	}

	private void ComputeJump()
	{
		// Jumps start only when grounded in Guard or Crouch. A moving jump skips the JumpStart
		// wind-up.
		if (m_jump && IsGrounded() && IsStanding())
		{
			m_stance		= (m_move) ? Stance.Jump : Stance.JumpStart;
			m_jumpTime		= 0.0f;
			m_velocity		+= Vector3.up * m_jumpSpeed;
		}

		// JumpStart is held for m_jumpStartDuration seconds, then becomes Jump.
		if (m_stance == Stance.JumpStart)
		{
			m_jumpTime += Time.deltaTime;
			if (m_jumpTime > m_jumpStartDuration)
				m_stance = Stance.Jump;
		}
	}

	void StartFall()
	{
		m_stance		= Stance.Fall;
		m_fallFromY		= transform.position.y;
	}

	void StartLanding()
	{
		float fallDifY	= m_fallFromY - transform.position.y;
		// The Land stance plays only when the character stands still after a drop of 1 unit or
		// more. Example: a 0.6-unit drop goes straight to Guard or Crouch.
		if (m_move || fallDifY < 1.0f)
			m_stance		= m_crouch ? Stance.Crouch: Stance.Guard;
		else
			m_stance		= Stance.Land;
		m_landTime		= 0.0f;
	}

	void ComputeFall()
	{
		// start falling from Guard or Jump

		if (m_stance != Stance.Fall && !IsGrounded() && m_velocity.y <= 0)
			StartFall();

		// stop falling when grounded

		if (m_stance == Stance.Fall && IsGrounded())
			StartLanding();

		// Land lasts m_landDuration seconds before returning to Crouch or Guard.
		if (m_stance == Stance.Land)
		{
			m_landTime += Time.deltaTime;
			if (m_landTime >= m_landDuration)
				m_stance = m_crouch ? Stance.Crouch: Stance.Guard;
		}
	}

	void OnGUI()
	{
		GUILayout.Label("stance=" + m_stance);
		GUILayout.Label("grounded=" + m_isGrounded);
		GUILayout.Label("ground contact=" + ComputeGroundContact());
		GUILayout.Label("velocity y=" + m_velocity.y);
	}
}
