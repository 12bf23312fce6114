using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a first run: no saved choices, the game's statics as at launch.</summary>
public abstract class SceneTest
{
	protected SceneTest(string scene)
	{
		PlayerPrefs.DeleteAll();
		foreach (Type type in new[] { typeof(Controller), typeof(Global), typeof(ball) })
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		Controller.red = true;
		Global.mode = 1;
		Screen.width = 1280;
		Screen.height = 800;
		Engine.quit = false;
		Load(scene);
	}

	/// <summary>Loads the scene as the example host does, and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		Engine.lines.Clear();
		Host.Start(scene);
		Host.Command(string.Empty);
	}

	/// <summary>Runs a host command; Engine.lines then holds what it printed.</summary>
	protected static void Run(string command)
	{
		Engine.lines.Clear();
		Host.Command(command);
	}

	/// <summary>Clicks the middle of the named button as the last frame drew it.</summary>
	protected static void Click(string button)
	{
		string entry = Engine.screen.Last(e => e.StartsWith("button " + button + " "));
		float[] r = entry.Substring(entry.LastIndexOf('(') + 1).TrimEnd(')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
	}

	protected static bool Shows(string entry) { return Engine.screen.Any(e => e.StartsWith(entry)); }
}
