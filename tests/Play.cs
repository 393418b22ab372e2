using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the program starts, on a level of the example's make-up, and runs frames
/// through the stand-in's loop.
/// </summary>
public abstract class Play {
	protected static jCar car { get { return Engine.All<jCar>().FirstOrDefault(); } }
	protected static WheelCollider[] wheels { get { return Engine.All<WheelCollider>().ToArray(); } }
	
	protected static void Start(string level) {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.Lift();
		Level.Load(level);
	}
	
	protected static void Frames(int count) {
		for(int i = 0; i < count; i++)
			Engine.Frame();
	}
	
	protected static void Tap(float x, float y) {
		Engine.Tap(x, y);
		Frames(1);
	}
	
	protected static bool Drew(string name) {
		return Engine.drawn.Any(d => d.StartsWith(name + " "));
	}
	
	// What the engine printed while the action ran.
	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
