using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The engine host's part: builds each scene in code, runs frames in real time until Quit, and
/// holds a key typed on the console for the next frame.
/// </summary>
public static class Program
{
	static readonly Dictionary<char, KeyCode> keys = new Dictionary<char, KeyCode> {
		{ ' ', KeyCode.Space }, { '\u001b', KeyCode.Escape }, { 'z', KeyCode.Z }, { 'x', KeyCode.X }, { 'c', KeyCode.C },
	};

	/// <summary>
	/// One object carrying the scene's behaviour; each public Sprite, SpriteRenderer, GameObject and
	/// Transform field gets its own object named after the field. The crowd markers start hidden and
	/// the stick off screen.
	/// </summary>
	public static MonoBehaviour BuildScene(string name)
	{
		MonoBehaviour behaviour = name == "PlayScene" ? new Player() : name == "EndingScene" ? new Ending() : new Opening();
		foreach (FieldInfo field in behaviour.GetType().GetFields()) {
			if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) {
				continue;
			}
			UnityEngine.Object part = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
			part.name = field.Name;
			if (part is GameObject marker && field.Name.StartsWith("scoreHome")) {
				marker.activeSelf = false;
			}
			if (part is Transform stick) {
				stick.position = new Vector3(-100f, -100f, 1f);
			}
			field.SetValue(behaviour, part);
		}
		return behaviour;
	}

	public static void Main()
	{
		ConcurrentQueue<char> typed = new ConcurrentQueue<char>();
		new Thread(() => {
			int key;
			while ((key = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar) >= 0) {
				typed.Enqueue(char.ToLowerInvariant((char)key));
			}
		}) { IsBackground = true }.Start();

		Engine.buildScene = BuildScene;
		Engine.Load("Opening");
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (!Engine.quit) {
			Thread.Sleep(16);
			Input.held.Clear();
			while (typed.TryDequeue(out char key)) {
				if (keys.TryGetValue(key, out KeyCode code)) {
					Input.held.Add(code);
				}
			}
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
		}
	}
}
