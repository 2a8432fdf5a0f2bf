// Stand-in for Unity's Color (RGBA floats, compared approximately) and Rect.
using System.Globalization;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color black
		{
			get
			{
				return new Color(0f, 0f, 0f);
			}
		}

		public static Color white
		{
			get
			{
				return new Color(1f, 1f, 1f);
			}
		}

		public static Color red
		{
			get
			{
				return new Color(1f, 0f, 0f);
			}
		}

		public static Color operator *(Color c, float d)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}

		public static bool operator ==(Color x, Color y)
		{
			return new Vector2(x.r - y.r, x.g - y.g).sqrMagnitude + new Vector2(x.b - y.b, x.a - y.a).sqrMagnitude < 1e-10f;
		}

		public static bool operator !=(Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals(object o)
		{
			if (!(o is Color))
				return false;
			Color c = (Color)o;
			return r == c.r && g == c.g && b == c.b && a == c.a;
		}

		public override int GetHashCode()
		{
			return System.HashCode.Combine(r, g, b, a);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center
		{
			get
			{
				return new Vector2(x + width / 2f, y + height / 2f);
			}
		}
	}
}
