// The example host, playing the Unity editor's part: it builds the Menu and Play scenes as their scene
// files would hold them, reads commands from standard input, runs frames of the engine stand-in in
// ../stubs and prints what they printed and drew (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	static GameObject cueBall, stick, camera, sprite;

	public static void Main(string[] args)
	{
		// With no argument the host opens the Menu scene.
		Start(args.Length > 0 ? args[0] : "Menu");
		// The loop starts with an empty line, which splits into no words and so runs one plain
		// frame before any input is read. It ends when standard input ends (ReadLine gives null)
		// or once Application.Quit has set Engine.quit.
		for (string line = string.Empty; line != null && !Engine.quit; line = Console.ReadLine())
		{
			Command(line);
			// Lines are printed and then cleared, so each printed line appears once, after the
			// command that caused it.
			Engine.lines.ForEach(Console.WriteLine);
			Engine.lines.Clear();
			// On the menu the last frame's GUI lines are echoed, indented; in any other scene a
			// one-line State summary is printed instead.
			if (Engine.scene == "Menu")
				Engine.screen.ForEach(entry => Console.WriteLine("  " + entry));
			else
				Console.WriteLine(State());
		}
	}

	public static void Start(string scene)
	{
		// The invariant culture makes float.Parse read "0.5" and makes the vectors print with a
		// dot, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The builders are registered before Load, because Load runs scenes[name]() to fill the
		// scene.
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Play"] = Play;
		Engine.Load(scene);
	}

	/// <summary>Runs one command; all but set, shoot, hit and screen run frames.</summary>
	public static void Command(string line)
	{
		// RemoveEmptyEntries makes repeated spaces harmless; an empty line gives no words, so
		// FirstOrDefault is null and the default case runs one frame.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case "click":
				Engine.Frame(new Vector2(float.Parse(word[1]), float.Parse(word[2])));
				break;
			case "type":
				// Everything after "type " is kept as it stands, spaces included: "type Al" types
				// "Al" in one frame.
				Engine.Frame(typed: line.Substring(5));
				break;
			case "wait":
				// Seconds become 0.02 s frames, rounded: "wait 0.5" runs 25 frames and "wait 0.48"
				// runs 24. The loop stops early once a frame quits.
				for (int frames = (int)Math.Round(float.Parse(word[1]) / 0.02f); frames > 0 && !Engine.quit; frames--)
					Engine.Frame();
				break;
			case "screen":
				// Only the screen size changes here; no frame runs.
				Screen.width = int.Parse(word[1]);
				Screen.height = int.Parse(word[2]);
				break;
			case "set":
				// Names a public field of Controller and converts the text to its type, so "set
				// red false" stores the bool false. The target is null because the fields are
				// static.
				FieldInfo field = typeof(Controller).GetField(word[1]);
				field.SetValue(null, Convert.ChangeType(word[2], field.FieldType));
				break;
			case "shoot":
				Controller.dir = new Vector3(float.Parse(word[1]), 0f, float.Parse(word[2]));
				Controller.variable = float.Parse(word[3]);
				Controller.clevel = float.Parse(word[4]);
				// The stick is reactivated first, because a strike leaves it inactive and
				// GameObject.Find then gives null for it; this lets one scene take repeated shots.
				stick.SetActive(true);
				cueBall.SendMessage("OnTriggerEnter", stick.GetComponent<Collider>());
				break;
			case "hit":
				// The Collision names whichever active object has that name, such as "red7" or
				// "border".
				cueBall.SendMessage("OnCollisionEnter", new Collision(GameObject.Find(word[1])));
				break;
			default:
				Engine.Frame();
				break;
		}
	}

	public static string State()
	{
		// Reads the objects that only Play sets up.
		return string.Format("ball velocity {0} position {1} stop {2} next {3} foul {4} minus {5} camera {6} sprite {7}",
			cueBall.rigidbody.velocity, cueBall.transform.position, ball.stop, ball.next, ball.foul, Controller.minus,
			camera.transform.rotation, sprite.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
	}

	static void Menu()
	{
		GameObject menu = new GameObject("Menu");
		main_menu script = Fill(menu.AddComponent<main_menu>());
		Exit_Controller exit = Fill(menu.AddComponent<Exit_Controller>());
		menu.AddComponent<AudioSource>();
		GameObject ads = new GameObject("adManager");
		ads.AddComponent<AdManager>();
		script.adManager = ads;
		script.exit_popup = menu;
		// Fill skips array fields, so the ten flag textures, flag0 to flag9, are made here by
		// hand.
		script.flags = Enumerable.Range(0, 10).Select(i => new Texture { name = "flag" + i }).ToArray();
		// The inspector's rects, on the 1280x800 canvas.
		script.titleR = new Rect(340, 40, 600, 150);
		script.btn_practiceR = new Rect(490, 250, 300, 90);
		script.btn_playR = new Rect(490, 360, 300, 90);
		script.btn_rateR = new Rect(490, 470, 300, 90);
		script.btn_more_gameR = new Rect(490, 580, 300, 90);
		script.music_bgR = new Rect(20, 680, 220, 100);
		script.music_onR = new Rect(40, 690, 80, 80);
		script.sound_onR = new Rect(140, 690, 80, 80);
		exit.main_bgR = new Rect(0, 0, 1280, 800);
		exit.bgR = new Rect(340, 200, 600, 400);
		exit.ysR = new Rect(400, 480, 150, 80);
		exit.rateR = new Rect(565, 480, 150, 80);
		exit.noR = new Rect(730, 480, 150, 80);
	}

	static void Play()
	{
		camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0f, 10f, -10f);
		camera.AddComponent<SmoothLookAt>();
		GameObject music = new GameObject("music");
		Fill(music.AddComponent<muyic>());
		music.AddComponent<AudioSource>();
		sprite = new GameObject("sprite");
		Fill(sprite.AddComponent<SpriteTexture>());
		sprite.AddComponent<Renderer>();
		// Each ball gets drag 1, so in every frame the engine keeps 1 - 0.02 × 1 = 0.98 of its
		// speed.
		cueBall = Ball("ball");
		Fill(cueBall.AddComponent<ball>());
		cueBall.AddComponent<AudioSource>();
		foreach (string name in Enumerable.Range(1, 10).Select(i => "red" + i))
			Ball(name);
		// The colours carry the "(Clone)" suffix; the hit commands and tests use these exact
		// names.
		foreach (string name in new[] { "yellow", "green", "brown", "blue", "pink", "black" })
			Ball(name + "(Clone)");
		// The border has no components and exists so that "hit border" can find it.
		new GameObject("border");
		stick = new GameObject("Cue Stick");
		stick.AddComponent<Rigidbody>();
		stick.AddComponent<Collider>();
		// The camera's static target is set only after the cue ball exists.
		SmoothLookAt.target = cueBall.transform;
	}

	static GameObject Ball(string name)
	{
		GameObject ball = new GameObject(name);
		ball.AddComponent<Rigidbody>().drag = 1f;
		return ball;
	}

	/// <summary>Fills each Texture, GUIStyle and AudioClip field with an asset named after the field.</summary>
	static T Fill<T>(T component)
	{
		// GetFields returns public fields, and only fields of exactly these three types match. A
		// GUIStyle field named btn_play gets an asset named "btn_play", which is the name that the
		// screen lines show.
		foreach (FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(GUIStyle) || field.FieldType == typeof(AudioClip))
			{
				object asset = Activator.CreateInstance(field.FieldType);
				// Texture and AudioClip inherit their public name field from Object, and GetField
				// finds it on the derived type.
				field.FieldType.GetField("name").SetValue(asset, field.Name);
				field.SetValue(component, asset);
			}
		return component;
	}
}
