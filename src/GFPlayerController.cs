/*
 * Each frame, reads the movement axes relative to the camera and feeds a GFCharacter. It calls
 * reset, then set, then ComputeLocomotion, the order that component needs.
 */
using UnityEngine;

[RequireComponent(typeof(GFCharacter))]
public class GFPlayerController : MonoBehaviour
{
	public int				m_playerIndex;

	GFCharacter				m_character;
	Transform				m_camera;

	void Awake()
	{
		m_character = GetComponent<GFCharacter> ();
		m_camera = Camera.main.transform;
	}

	void Update()
	{
		// Clears last frame's input so that values not set this frame do not persist.
		m_character.ResetLocomotion ();

		//
		// player move
		//

		Vector3 direction = m_camera.forward;
		// Flattening removes the camera's pitch, and normalizing restores unit length, so looking
		// down does not slow movement.
		direction.y = 0.0f;
		direction.Normalize();
		float h = Input.GetAxis ("KMoveH");
		float v = Input.GetAxis ("KMoveV");
		bool strafe = false;
		bool crouch = false;
		bool run	= false;
		bool jump	= false;

		m_character.SetMovement (direction, v, h, strafe, crouch, run);
		m_character.SetJump (jump);

		//
		// update locomotion component
		//

		m_character.ComputeLocomotion ();
	}
}
