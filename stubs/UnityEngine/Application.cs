// Stand-in for Unity's Application, QualitySettings, Screen, Debug, WWW, GUILayout and script attributes.
using System;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer
	}

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, unlike Unity, which reports the running platform.
		/// </summary>
		public static RuntimePlatform platform
		{
			get
			{
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; set; }

		static Application()
		{
			Reset();
		}

		internal static void Reset()
		{
			targetFrameRate = -1;
			persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngine");
		}

		/// <summary>
		/// Only logs; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// Only sets Engine.quitRequested; Unity's Quit closes the player.
		/// </summary>
		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }

		internal static void Reset()
		{
			vSyncCount = 0;
			antiAliasing = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720; Unity reports the real screen size.
		/// </summary>
		public static int width
		{
			get
			{
				return 1280;
			}
		}

		public static int height
		{
			get
			{
				return 720;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Write(message, false);
		}

		public static void LogError(object message)
		{
			Engine.Write(message, true);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			Log("DrawLine " + start + " " + end + " " + color);
		}
	}

	public class WWW
	{
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type m_type;

		public RequireComponent(Type requiredComponent)
		{
			m_type = requiredComponent;
		}
	}
}
