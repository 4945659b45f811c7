using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// Starts the game through the example host as a fresh run would, with the game's static state
/// back at its first values, and keeps every line the game printed.
/// </summary>
public static class Play
{
	public static readonly List<string> Output = new List<string>();

	public static void Start()
	{
		foreach (Type type in typeof(Game).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly) { field.SetValue(null, null); }
			}
			if (type.TypeInitializer != null) { RunAgain(type.TypeInitializer); }
		}
		Output.Clear();
		Engine.Output = Output.Add;
		Host.Start();
	}

	/// <summary>Runs a static initializer again: invoking it by reflection does nothing once the
	/// runtime has run it.</summary>
	static void RunAgain(ConstructorInfo initializer)
	{
		DynamicMethod method = new DynamicMethod("RunAgain", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) { Host.Do(command); }
	}

	/// <summary>True when a printed line since the last Clear holds the text.</summary>
	public static bool Said(string text)
	{
		return Output.Any(line => line.Contains(text));
	}

	/// <summary>Taps that bring a vault or beam athlete to about x -10, in the jump zone (-6 to
	/// -11), at close to full speed.</summary>
	public static readonly string[] RunUp = Enumerable.Repeat("tap Run Button", 5)
		.Concat(Enumerable.Repeat(new[] { "wait 0.3", "tap Run Button" }, 4).SelectMany(pair => pair)).Concat(new[] { "wait 0.3" }).ToArray();

	/// <summary>The screen the GUI camera is on, as show prints it.</summary>
	public static string Screen()
	{
		Output.Clear();
		Do("show");
		return Output.First(line => line.StartsWith("GUI camera on: ")).Substring("GUI camera on: ".Length);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	public static PlayerScript Athlete()
	{
		return Find("Player").GetComponent<PlayerScript>();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}
}
