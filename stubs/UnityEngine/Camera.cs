// Stand-in for Unity's Camera (a perspective projection from its transform) and AudioListener.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>
		/// Always the screen's width over its height; Unity also lets aspect be set.
		/// </summary>
		public float aspect
		{
			get
			{
				return (float)Screen.width / Screen.height;
			}
		}

		float HalfHeight(float depth)
		{
			return MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			p = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(p.z);
			return new Vector3((p.x / (h * aspect) + 1f) * 0.5f, (p.y / h + 1f) * 0.5f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class AudioListener : Behaviour
	{
	}
}
