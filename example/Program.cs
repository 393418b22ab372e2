/*
 * Runs text commands against the level. Main loads the level, then splits each input line into
 * words and hands them to Run. Any exception from a command is printed as "error: " plus its
 * message, and reading goes on. Key and tap commands only queue input for the next frame; time
 * passes only through "frames".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads a level (scene1 when none is given), then runs the commands
/// read from standard input, one a line, until it ends or the game quits.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		// Without this, a culture with a comma decimal separator would reject "0.5" and print
		// Show's numbers with commas.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Level.Load(args.Length > 0 ? args[0] : "scene1");
		string line;
		// Quit is checked before reading, so no line is read after the game quits.
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			// Repeated spaces give no empty words, and a blank line gives none at all, so it is
			// skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if(words.Length > 0)
					Run(words);
			} catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
	
	static void Run(string[] words) {
		// The car is looked up again for each command because every load replaces all objects. On
		// mainMenu it is null, so "pos" and "hit" throw and Main reports the error.
		jCar car = Engine.All<jCar>().FirstOrDefault();
		switch(words[0]){
		case "frames":
			// Stops early if a frame quits the game. A count of 0 or less runs no frames.
			for(int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			break;
		case "key":
			// The key name must match a KeyCode member, such as Escape. It reaches scripts only
			// during the next frame.
			Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
			break;
		case "tap":
			Engine.Tap(float.Parse(words[1]), float.Parse(words[2]));
			break;
		case "touch":
			Engine.Touch(float.Parse(words[1]), float.Parse(words[2]));
			break;
		case "lift":
			Engine.Lift();
			break;
		case "set":
		case "call":
			// TYPE.MEMBER, on every component of that type in the level.
			string[] member = words[1].Split('.');
			// The type is matched by simple name, as in "set jCar.speed 1". The list is copied
			// first, so a called method may create objects without changing the collection being
			// looped over.
			foreach(Component c in Engine.All<Component>().Where(c => c.GetType().Name == member[0]).ToList()){
				// Only public members are found. When "set" names neither a field nor a property,
				// property is null and the error is reported.
				FieldInfo field = c.GetType().GetField(member[1]);
				PropertyInfo property = c.GetType().GetProperty(member[1]);
				if(words[0] == "call")
					c.GetType().GetMethod(member[1]).Invoke(c, null);
				else if(field != null)
					field.SetValue(c, Parse(words[2], field.FieldType));
				else
					property.SetValue(c, Parse(words[2], property.PropertyType));
			}
			break;
		case "pos":
			car.transform.position = (Vector3) Parse(words[1] + "," + words[2] + "," + words[3], typeof(Vector3));
			break;
		case "hit":
			Engine.Collide(car.gameObject, new GameObject(words[1]));
			break;
		case "pref":
			// The last word is the value; a whole number is stored as an int.
			string key = string.Join(" ", words[1..^1]);
			int number;
			if(int.TryParse(words[^1], out number))
				PlayerPrefs.SetInt(key, number);
			else
				PlayerPrefs.SetString(key, words[^1]);
			break;
		case "show":
			Show(car);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}
	
	/// <summary>
	/// A Vector3 comes from "x,y,z", an enum from a member name, and anything else from
	/// Convert.ChangeType, for example "1" to float or "True" to bool.
	/// </summary>
	static object Parse(string text, Type type) {
		if(type == typeof(Vector3)){
			float[] v = text.Split(',').Select(float.Parse).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if(type.IsEnum)
			return Enum.Parse(type, text);
		return Convert.ChangeType(text, type);
	}
	
	static void Show(jCar car) {
		Console.WriteLine("level {0}, time scale {1}", Application.loadedLevelName, Time.timeScale);
		if(car != null){
			Console.WriteLine("gear {0}, MotorRPM {1:0.#}, CurrentSpeed {2:0.##}, TotalDistance {3:0.###}, MotorRunning {4}, geri {5}", car.CurrentGear, car.MotorRPM, car.CurrentSpeed, car.TotalDistance, car.MotorRunning, car.geri);
			foreach(WheelCollider col in Engine.All<WheelCollider>())
				Console.WriteLine("wheel motorTorque {0:0.##}, brakeTorque {1}, steerAngle {2:0.##}", col.motorTorque, col.brakeTorque, col.steerAngle);
			Console.WriteLine("steering wheel GetAngle {0:0.###}", car.direksiyon.GetAngle());
		}
		foreach(var pref in Engine.prefs)
			Console.WriteLine("pref {0} = {1}", pref.Key, pref.Value);
		// These are the drawings recorded by the last frame's OnGUI calls.
		foreach(string drawing in Engine.drawn)
			Console.WriteLine("drew " + drawing);
	}
}
