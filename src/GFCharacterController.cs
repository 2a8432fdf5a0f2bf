/*
 * Drives a character's CharacterController and Animator from m_stance and m_direction. Update
 * calls UpdateMove every frame. In Walk, it turns toward m_direction with a rule that speeds up
 * for large angles, and moves at m_speed times m_walkSpeed. In any other stance, only the
 * controller's vertical velocity is reapplied. The two brain methods set direction and stance, one
 * at random and one from input axes relative to the camera. The stance is sent to the Animator as
 * an integer.
 */
using UnityEngine;

public class GFCharacterController : MonoBehaviour
{
	public  enum  Stance
	{
		Idle,
		Walk,
		Fall,
		Land,
		DieSick,
		DieShot,
		Talk,
		Panic,
		Wave
	}

	[System.NonSerialized]
	public Stance m_stance;
	CharacterController m_characterController;
	[System.NonSerialized]
	public Animator		m_animator;
	int					m_animParamStance;
	int					m_animParamMove;
	int					m_animParamSpeed;
	int					m_animParamH;
	int					m_animParamV;

	public Vector3		m_direction;
	public float		m_speed;
	public float		m_turnSpeed			= 360.0f;
	public float		m_walkSpeed			= 1.2f;
	public float		m_runSpeed			= 3.5f;

	void Awake()
	{
		m_characterController = GetComponent<CharacterController> ();
		m_animator = GetComponent<Animator> ();

		m_animParamStance	= Animator.StringToHash("Stance");
		m_animParamSpeed	= Animator.StringToHash("Speed");

		// Starting from the current facing means entering Walk causes no sudden turn.
		m_direction = transform.forward;
		m_stance = Stance.Idle;
		m_speed = 1.0f;
	}

	void Update()
	{
		UpdateMove ();
	}

	void UpdateBrainAI()
	{
		// A one-in-20 chance per call. The integer Range excludes its upper bound, so each
		// component is an integer from -5 to 4.
		if (Random.Range (0, 20) == 0) {
			m_direction = new Vector3 (Random.Range (-5, 5), 0.0f, Random.Range (-5, 5));
			m_direction.Normalize ();
			m_stance = Stance.Walk;
		}
	}

	void UpdateBrainPlayer()
	{
		float h = Input.GetAxis ("KMoveH");
		float v = Input.GetAxis ("KMoveV");

		Camera c = Camera.main;

		Vector3 direction = c.transform.forward;
		direction.y = 0;
		direction.Normalize ();

		// The right side of the flattened camera forward, so h moves the character sideways
		// relative to the view.
		Vector3 right = new Vector3(direction.z, 0, -direction.x);

		m_direction = (direction * v + right * h).normalized;

		if (h != 0.0f || v != 0.0f)
			m_stance = Stance.Walk;
		else
			m_stance = Stance.Idle;
	}

	void UpdateMove()
	{
		bool grounded = m_characterController.isGrounded;
		// Horizontal speed is cleared and the controller's last vertical speed is kept.
		Vector3 velocity = m_characterController.velocity;
		velocity.x = 0.0f;
		velocity.z = 0.0f;

		if (m_stance == Stance.Walk)
		{
			Quaternion quat = Quaternion.LookRotation (m_direction, Vector3.up);

			float angle = GFMath.AngleDif (quat.eulerAngles.y, transform.eulerAngles.y);
			// Doubles the turn speed in the air, then adds more in proportion to the square of the
			// remaining angle over 180 degrees.
			float speed = m_turnSpeed * (grounded ? 1.0f : 2.0f);
			float t		= angle / 180.0f;
			speed		+= m_turnSpeed * t * t;
			float step	= speed * Time.deltaTime;

			// Capping the step at the remaining angle prevents overshoot; the sign matches a
			// rotation about the down axis.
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

			// The Speed parameter is damped over 0.1 seconds.
			m_animator.SetFloat(m_animParamSpeed, m_speed * m_walkSpeed, 0.1f, Time.deltaTime);

			Vector3 moveVelocity = m_direction * m_speed * m_walkSpeed;

			velocity += moveVelocity;
		}

		// update character controller

		m_characterController.Move(velocity * Time.deltaTime);

		// update animator

		m_animator.SetInteger (m_animParamStance, (int)m_stance);
	}
}
