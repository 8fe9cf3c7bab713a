// Stand-in for the Unity engine's objects, input, saved settings and random numbers, which are
// not rebuilt here: only what the scripts and the host call. Nothing is drawn; each change that
// the screen would show is printed by Engine.Draw.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	/// <summary>A blank placeholder for a picture, known by its name.</summary>
	public class Sprite : Object
	{
	}

	public class GameObject : Object
	{
		public bool activeSelf = true;

		public void SetActive(bool value)
		{
			if (value != activeSelf) {
				activeSelf = value;
				Engine.Draw(name + (value ? " shown" : " hidden"));
			}
		}
	}

	public class SpriteRenderer : Object
	{
		Sprite shown;

		public Sprite sprite {
			get { return shown; }
			set {
				if (value != shown) {
					shown = value;
					Engine.Draw(name + ": " + value?.name);
				}
			}
		}
	}

	public class Transform : Object
	{
		Vector3 at;

		public Vector3 position {
			get { return at; }
			set {
				if (!value.Equals(at)) {
					at = value;
					Engine.Draw(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00})", name, value.x, value.y));
				}
			}
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public enum KeyCode { Space, Escape, Z, X, C }

	public static class Input
	{
		/// <summary>The keys held in this frame, set by the host.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}
}
