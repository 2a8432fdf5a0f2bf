// Stand-in for Unity's Quaternion: rotations in degrees; Euler applies z, then x, then y (q = qy * qx * qz).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get
			{
				return new Quaternion(0f, 0f, 0f, 1f);
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion Euler(Vector3 e)
		{
			return Euler(e.x, e.y, e.z);
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			if (axis.sqrMagnitude == 0f)
				return identity;
			float h = angle * Mathf.Deg2Rad * 0.5f;
			float s = MathF.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			Vector3 u = Vector3.Cross(f, Vector3.Cross(up, f)).normalized;
			// A zero forward gives identity silently; Unity also logs that the viewing vector is
			// zero.
			if (f.sqrMagnitude == 0f)
				return identity;
			Quaternion q = Euler(-MathF.Asin(Mathf.Clamp(f.y, -1f, 1f)) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
			if (u.sqrMagnitude == 0f)
				return q;
			Vector3 v = q * Vector3.up;
			return AngleAxis(MathF.Atan2(Vector3.Dot(Vector3.Cross(v, u), f), Vector3.Dot(v, u)) * Mathf.Rad2Deg, f) * q;
		}

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - x * w);
				float ex = MathF.Asin(Mathf.Clamp(-m12, -1f, 1f));
				float ey;
				float ez = 0f;
				if (MathF.Abs(m12) < 0.999999f)
				{
					ey = MathF.Atan2(2f * (x * z + y * w), 1f - 2f * (x * x + y * y));
					ez = MathF.Atan2(2f * (x * y + z * w), 1f - 2f * (x * x + z * z));
				}
				else
					ey = MathF.Atan2(2f * (y * w - x * z), 1f - 2f * (y * y + z * z));
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set
			{
				this = Euler(value);
			}
		}

		static float Wrap(float radians)
		{
			float d = radians * Mathf.Rad2Deg % 360f;
			if (d < 0f)
				d += 360f;
			if (d >= 360f)
				return 0f;
			return d;
		}
	}
}
