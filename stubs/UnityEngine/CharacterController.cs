// Stand-in for Unity's CharacterController: moves against one flat ground at y = 0 and nothing else.

namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0, Sides = 1, Above = 2, Below = 4
	}

	public class CharacterController : Component
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			isGrounded = to.y <= 0f;
			if (isGrounded)
				to.y = 0f;
			transform.position = to;
			if (Time.deltaTime > 0f)
				velocity = (to - from) / Time.deltaTime;
			else
				velocity = Vector3.zero;
			if (isGrounded)
				return CollisionFlags.Below;
			return CollisionFlags.None;
		}
	}
}
