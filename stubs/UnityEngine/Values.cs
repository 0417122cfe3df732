// Stand-in for the Unity engine (a plain replacement, not Unity): vectors, maths, time, input,
// logging, the application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Unscale(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 left { get { return new Vector2(-1, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color { }

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();
		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) { return rnd.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>
		/// This stub fixes the value at a thirtieth of a second, whereas Unity reports the measured
		/// time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static KeyCode pending, up;
		/// <summary>Host-facing: the device's key is let go; GetKeyUp sees it in the next frame.</summary>
		public static void KeyUp(KeyCode key) { pending = key; }
		internal static void NextFrame() { up = pending; pending = KeyCode.None; }
		internal static void Reset() { pending = up = KeyCode.None; }
		public static bool GetKeyUp(KeyCode key) { return up == key; }
	}

	public static class Application
	{
		/// <summary>At the end of the frame the scene is replaced by the one the host builds.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit()
		{
			foreach (GameObject go in new List<GameObject>(Engine.Objects))
				go.Send("OnApplicationQuit", null, false);
			Console.WriteLine("quit");
			Engine.Quitted = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// This stub holds the values only in memory for the life of the process, while Unity's
		/// PlayerPrefs are written to disk and outlast the application.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}
}
