// Base of the tests: a fresh engine and fresh game statics for each test, the scenes registered as the
// start registers them, and every printed line kept; a test fails if a script threw.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> initialStatics;

	protected readonly List<string> Lines = new List<string>();

	protected GameTest()
	{
		Engine.Reset();
		XInputDotNetPure.Imports.Reset();
		InControl.InputManager.Reset();
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(GameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						initialStatics[field] = field.GetValue(null);
					}
				}
			}
		}
		// The game's statics as they were before the first test, arrays copied afresh.
		foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
		{
			pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value);
		}
		Engine.Output = Lines.Add;
		Scenes.Register();
	}

	public virtual void Dispose()
	{
		Engine.Output = Console.WriteLine;
		Assert.DoesNotContain(Lines, line => line.Contains("Exception"));
	}

	/// <summary>Runs typed commands as the start does, one a line.</summary>
	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
	}

	protected void Load(string scene)
	{
		Engine.LoadScene(scene);
	}

	/// <summary>Deals a player's fighter a killing blow.</summary>
	protected static void Kill(int player)
	{
		Character hero = HeroController.heroes[player];
		hero.Damage(new DamageObject(hero, 4, DamageType.Normal, -100f, 50f, 0, Vector3.zero, hero.transform.position));
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
	}
}
