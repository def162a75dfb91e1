/*
 * Base class for both test classes. The static constructor runs Screens.Setup once and records the
 * server URL. Each instance snapshots GameManager's public static fields and LANG, and Dispose
 * writes them back and clears the scene. Parallel runs are disabled because all tests share these
 * statics, the environment and Console.Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the screens as the example builds them, against the game server's stand-in, started once;
// puts back the GameManager state, the server setting and the language that a test changed.
public class ScreenTest : IDisposable {
	static string server;
	string language = Environment.GetEnvironmentVariable("LANG");
	Dictionary<FieldInfo, object> saved = typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

	static ScreenTest() {
		Screens.Setup();
		server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
	}

	public ScreenTest() {
		// Arrays are cloned on snapshot and again on restore, so a test that changes their
		// elements cannot alter the saved copy.
		foreach (var field in saved.Where(p => p.Value is Array).ToList()) saved[field.Key] = ((Array)field.Value).Clone();
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
	}

	public void Dispose() {
		foreach (var field in saved) field.Key.SetValue(null, field.Value is Array a ? a.Clone() : field.Value);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
		Environment.SetEnvironmentVariable("LANG", language);
		Engine.Clear();
	}

	protected static void NoConnection() { Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9"); }

	protected static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name); }

	protected static int[] Notices() { return Engine.scene.Select(g => g.GetComponent<NotificeController>()).Where(n => n != null).Select(n => n.type).ToArray(); }

	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Console.Out is restored even if the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}
