// The host's part, which Unity plays in the game: builds the scene, runs the frames and hands the
// scripts their input (EasyTouch's swipes, the touch or mouse, the device's tilt, NGUI's clicks),
// one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		BuildScene();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	/// <summary>
	/// What the scene file held: the objects, their components and their inspector fields.
	/// </summary>
	public static void BuildScene()
	{
		Engine.Reset();
		GameObject cubeParent = new GameObject("cube parent");
		GameObject cube = new GameObject("cube");
		cube.transform.parent = cubeParent.transform;
		cube.AddComponent<Renderer>().materials = Enumerable.Range(0, 5).Select(i => new Material()).ToArray();
		cube.AddComponent<AudioSource>();
		cubeRotatorProgram rotator = cube.AddComponent<cubeRotatorProgram>();
		rotator.parent = cubeParent;
		rotator.imEnabled = true;
		rotator.sparklePuncherEnabled = true;
		rotator.peekaboo = new AudioClip { name = "peekaboo" };
		rotator.thereitis = new AudioClip { name = "thereitis" };
		rotator.wherediditgo = new AudioClip { name = "wherediditgo" };
		rotator.swiper = new AudioClip { name = "swiper" };
		new GameObject("GUI Text").AddComponent<GUIText>();
		new GameObject("GUI Text shadow").AddComponent<GUIText>();
		for (int i = 1; i < 11; i++)
		{
			GameObject sparkle = new GameObject("sparkle" + i);
			sparkle.AddComponent<ParticleSystem>();
			sparkle.AddComponent<AudioSource>();
			AudioClip clip = new AudioClip { name = "sparkle sound " + i };
			if (i % 2 == 1) sparkle.AddComponent<sparkle1script>().myClip = clip;
			else sparkle.AddComponent<sparkle2script>().myClip = clip;
			new GameObject("sparkle button " + i).AddComponent<SparkleButton>().mySparkle = i;
		}
		new GameObject("buttons").AddComponent<ButtonsLanscapeOnly>();
		GameObject adsButton = new GameObject("ads button");
		adsButton.AddComponent<UIAnchor>();
		adsButton.AddComponent<adsButtonMover>();
		adsButton.AddComponent<removeIOSAdsButton>();
		new GameObject("title").AddComponent<fadeOut>();
		GameObject camera = new GameObject("camera");
		camera.transform.position = new Vector3(3, 2, -10);
		camera.AddComponent<lookat>().target = cube.transform;
		GameObject splash = new GameObject("splash");
		TimedObjectDestructor destructor = splash.AddComponent<TimedObjectDestructor>();
		destructor.timeOut = 3;
		destructor.detachChildren = true;
		new GameObject("splash child").transform.parent = splash.transform;
		new GameObject("log").AddComponent<teststuff>();
	}

	/// <summary>
	/// Runs one command: wait, swipe, tap, orient, platform, send or show.
	/// </summary>
	public static void Command(string line)
	{
		Action action = null;
		try
		{
			action = Read(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception)
		{
		}
		if (action == null) Console.WriteLine("can't read: " + line);
		else action();
	}

	static Action Read(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				int frames = (int)Math.Round(Number(words, 1) / Engine.frameSeconds);
				return () => Frames(frames);
			case "swipe":
				Vector2 start = new Vector2(Number(words, 1), Number(words, 2)), end = new Vector2(Number(words, 3), Number(words, 4));
				return () => Swipe(start, end);
			case "tap":
				Vector2 point = new Vector2(Number(words, 1), Number(words, 2));
				return () => Tap(point);
			case "orient":
				DeviceOrientation orientation = Enum.Parse<DeviceOrientation>(words[1]);
				return () => Input.deviceOrientation = orientation;
			case "platform":
				RuntimePlatform platform = Enum.Parse<RuntimePlatform>(words[1]);
				return () => Application.platform = platform;
			case "send":
				string message = words[1], name = string.Join(" ", words.Skip(2));
				return () => Send(message, name);
			case "show":
				return Show;
		}
		return null;
	}

	static float Number(string[] words, int index)
	{
		return float.Parse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame();
		}
	}

	/// <summary>
	/// EasyTouch's part: the swipe starts, moves on a step each frame, and ends, as messages to the cube.
	/// </summary>
	static void Swipe(Vector2 start, Vector2 end)
	{
		GameObject cube = GameObject.Find("cube");
		cube.SendMessage("On_SwipeStart", new Gesture { position = start });
		Engine.RunFrame();
		int steps = Math.Max(1, (int)(Math.Sqrt(Math.Pow(end.x - start.x, 2) + Math.Pow(end.y - start.y, 2)) / 10));
		for (int i = 1; i <= steps; i++)
		{
			float along = (float)i / steps;
			cube.SendMessage("On_Swipe", new Gesture { position = new Vector2(start.x + (end.x - start.x) * along, start.y + (end.y - start.y) * along) });
			Engine.RunFrame();
		}
		cube.SendMessage("On_SwipeEnd", new Gesture { position = end });
		Engine.RunFrame();
	}

	/// <summary>
	/// The touch or mouse: Fire1 goes down at the point for one frame, then up.
	/// </summary>
	static void Tap(Vector2 point)
	{
		Input.mousePosition = new Vector3(point.x, point.y, 0);
		Input.PressButton("Fire1");
		Engine.RunFrame();
		Input.ReleaseButton("Fire1");
		Engine.RunFrame();
	}

	/// <summary>
	/// NGUI's part: a message to the active object of that name, as a click or a call sends it.
	/// </summary>
	static void Send(string message, string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine("no active object named " + name);
		else target.SendMessage(message);
	}

	/// <summary>
	/// The screen's stand-in: a line for each object in the scene, with what its parts have to show.
	/// </summary>
	static void Show()
	{
		foreach (GameObject o in Engine.scene)
		{
			Vector3 p = o.transform.position, e = o.transform.eulerAngles;
			string line = string.Format(CultureInfo.InvariantCulture, "{0}: {1}, position ({2:0.00}, {3:0.00}, {4:0.00}), angles ({5:0.0}, {6:0.0}, {7:0.0})", o.name, o.activeSelf ? "active" : "inactive", p.x, p.y, p.z, e.x, e.y, e.z);
			GUIText text = o.GetComponent<GUIText>();
			if (text != null) line += string.Format(CultureInfo.InvariantCulture, ", text \"{0}\" alpha {1:0.00}", text.text, text.material.color.a);
			Renderer renderer = o.GetComponent<Renderer>();
			if (renderer != null) line += ", faces " + string.Join(" ", renderer.materials.Skip(1).Select(m => m.mainTexture == null ? "-" : m.mainTexture.name));
			ParticleSystem particles = o.GetComponent<ParticleSystem>();
			if (particles != null) line += particles.isPlaying ? ", particles playing" : ", particles stopped";
			UIAnchor anchor = o.GetComponent<UIAnchor>();
			if (anchor != null) line += string.Format(CultureInfo.InvariantCulture, ", anchor offset ({0:0.00}, {1:0.00})", anchor.relativeOffset.x, anchor.relativeOffset.y);
			Console.WriteLine(line);
		}
	}
}
