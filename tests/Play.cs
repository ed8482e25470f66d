using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the host as a player would, from a fresh install: each line a host command.
static class Play {
	static StringWriter output;

	public static string Start (string script = "") {
		Engine.Reset ();
		typeof (GameManager).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		TsAdsManager.FirstTimeFlag = false;
		Console.SetOut (output = new StringWriter ());
		Host.Start ();
		return Do (script);
	}

	// Goes on from where the last commands left the game; returns what was printed since.
	public static string Do (string script) {
		foreach (var line in script.Split ('\n')) Host.Do (line);
		string printed = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	public static bool Active (string name) {
		return GameObject.Find (name);
	}
}
