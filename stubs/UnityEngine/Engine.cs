// Stand-in for the Unity engine, which is not rebuilt here: a plain frame loop for one behaviour a
// scene, with its coroutines, scene loading and quitting. The host (example/) builds the scenes
// and gives each frame's time; the renderer's part is Draw, one printed line a visible change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static Func<string, MonoBehaviour> buildScene;
		public static string scene;
		public static MonoBehaviour behaviour;
		public static double time;
		public static bool quit;
		internal static string pending;
		static bool started;
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator body;
			public double at;
			public int frame;
		}

		/// <summary>Ends the current scene and its coroutines, and builds the named one fresh.</summary>
		public static void Load(string name)
		{
			routines.Clear();
			pending = null;
			started = false;
			scene = name;
			Draw("scene " + name);
			behaviour = buildScene(name);
		}

		/// <summary>
		/// One frame: the clock moves on by deltaTime, Start runs once, then Update, then each
		/// coroutine that is due; a scene asked for by LoadLevel is loaded last.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			time += deltaTime;
			frame++;
			if (!started) {
				started = true;
				Call("Start");
			}
			Call("Update");
			foreach (Routine routine in routines.ToArray()) {
				if (routine.frame < frame && time >= routine.at) {
					Step(routine);
				}
			}
			if (pending != null) {
				Load(pending);
			}
		}

		public static void Draw(string line)
		{
			Console.WriteLine(time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
		}

		internal static void StartCoroutine(MonoBehaviour owner, string methodName)
		{
			Routine routine = new Routine { body = (IEnumerator)owner.GetType().GetMethod(methodName, Members).Invoke(owner, null) };
			routines.Add(routine);
			Step(routine);
		}

		static void Call(string methodName)
		{
			behaviour.GetType().GetMethod(methodName, Members)?.Invoke(behaviour, null);
		}

		// Runs the coroutine to its next yield: a WaitForSeconds resumes it once that much game time
		// has passed, any other value on the next frame.
		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.at = wait == null ? time : time + wait.seconds;
			routine.frame = frame;
		}
	}

	public class MonoBehaviour
	{
		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, methodName);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Draw("quit");
		}
	}
}
