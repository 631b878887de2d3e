// The start: a console program doing the engine's part. It opens a scene, reads one command a line
// from standard input, runs frames for it and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static string fog, skybox;

	static void Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevel(args.Length > 0 ? args[0] : "menu");
		Frame.Run();
		Frame.Run();
		Print();
		string line;
		while (!Frame.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				// Splitting in two keeps the rest of the line whole, so "click" gets a button
				// label with its spaces.
				Command(line.Trim().Split(' ', 2));
				Frame.Run();
				// The wheel counts for the first frame only; the second frame runs with no wheel
				// input.
				Input.axes.Remove("Mouse ScrollWheel");
				Frame.Run();
				Print();
			}
			catch (Exception e)
			{
				// A bad command (unknown word, missing argument, unparsable number, no object of
				// that name) runs no frames, and the loop reads on.
				Console.WriteLine("Cannot do '" + line + "': " + e.Message);
			}
		}
	}

	/// <summary>
	/// Invariant culture reads "0.5" the same whatever the system's decimal mark.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The newest object of that name.</summary>
	static GameObject Find(string name) { return Frame.Objects.Last(g => g.name == name); }

	static void Command(string[] word)
	{
		string[] arg = word.Length > 1 ? word[1].Split(' ') : new string[0];
		switch (word[0])
		{
			case "click": Frame.click = word[1]; break;
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(arg[0])); break;
			case "hold": Input.keysHeld.Add(Enum.Parse<KeyCode>(arg[0])); break;
			case "release": Input.keysHeld.Remove(Enum.Parse<KeyCode>(arg[0])); break;
			case "mouse": Input.mouseButton = true; break;
			case "wheel": Input.axes["Mouse ScrollWheel"] = Number(arg[0]); break;
			case "axis": Input.axes[arg[0]] = Number(arg[1]); break;
			case "touch": Find(arg[0]).SendMessage("OnTriggerEnter", Find(arg[1]).GetComponent<Collider>()); break;
			case "goto":
				GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(Number(arg[0]), Number(arg[1]), Number(arg[2]));
				break;
			case "wait":
				// Seconds become 0.02-second frames, rounded: "wait 1" runs 50 frames.
				for (int i = 0; i < Math.Round(Number(arg[0]) / 0.02f); i++)
					Frame.Run();
				break;
			default: throw new ArgumentException("unknown command");
		}
	}

	static void Print()
	{
		foreach (string item in Frame.drawn)
			Console.WriteLine(item.Replace("\n", "\\n"));
		foreach (GUIText text in Frame.Objects.Select(g => g.GetComponent<GUIText>()).Where(t => t))
			Console.WriteLine("Text: " + text.text);
		foreach (string item in Frame.played)
			Console.WriteLine(item);
		Frame.played.Clear();
		string nowFog = RenderSettings.fog ? "Fog: on " + RenderSettings.fogColor : "Fog: off";
		// The fields start null, so the first print always shows fog and skybox; later prints show
		// them only on a change.
		if (nowFog != fog)
			Console.WriteLine(fog = nowFog);
		string nowSkybox = "Skybox: " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none");
		if (nowSkybox != skybox)
			Console.WriteLine(skybox = nowSkybox);
		Console.WriteLine();
	}
}
