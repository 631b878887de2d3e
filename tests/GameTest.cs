using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and makes its objects as a scene would hold them.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Frame.Reset();
	}

	/// <summary>The object tagged Player, with what the game's scripts look for on it.</summary>
	protected static Stats MakePlayer()
	{
		GameObject p = new GameObject("Hero") { tag = "Player" };
		p.AddComponent<MouseLook>();
		p.AddComponent<CharacterMotor>();
		p.AddComponent<AudioSource>();
		p.AddComponent<Collider>();
		return p.AddComponent<Stats>();
	}

	protected static T Make<T>(string name, Vector3 position = default) where T : Component
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		return g.AddComponent<T>();
	}

	/// <summary>Loads a scene the host builds and shows its first frame.</summary>
	protected static void Open(string level)
	{
		Scenes.Register();
		Application.LoadLevel(level);
		Frame.Run();
		Frame.Run();
	}

	/// <summary>Turns the mouse wheel for one frame.</summary>
	protected static void Wheel(float delta)
	{
		Input.axes["Mouse ScrollWheel"] = delta;
		Frame.Run();
		Input.axes.Remove("Mouse ScrollWheel");
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Frame.Run();
	}

	/// <summary>Clicks a GUI button, then shows the next frame.</summary>
	protected static void Click(string caption)
	{
		Frame.click = caption;
		Frame.Run();
		Frame.Run();
	}

	protected static void Touch(Component trigger, Component other)
	{
		trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		Frame.Run();
	}

	protected static void Resource(string path, string text)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, text);
	}

	protected static bool Drawn(string item) { return Frame.drawn.Any(d => d.Contains(item)); }

	protected static bool Locked { get { return !GameObject.FindGameObjectWithTag("Player").GetComponent<MouseLook>().enabled; } }
}
