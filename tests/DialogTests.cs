/*
 * Drives NPC conversations from script files written into Resources. The player touches the NPC's
 * trigger, the dialog is read back from the GUI calls Frame records, and buttons are pressed with
 * Click. Scripts hold one command per line, with braces around ASK, KEY, HAS and RND blocks.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	Stats player;
	NPC npc;

	public DialogTests() { player = MakePlayer(); }

	/// <summary>An NPC model with its talk trigger, holding the script; the player walks in.</summary>
	NPC Talk(string script)
	{
		Resource("Converse/test.txt", script);
		npc = Make<NPC>("Talk");
		npc.transform.parent = new GameObject("Sage").transform;
		npc.name = "Sage";
		npc.converseScript = "test";
		npc.gameObject.AddComponent<AudioSource>();
		npc.gameObject.AddComponent<Collider>().isTrigger = true;
		Touch(npc, player);
		return npc;
	}

	/// <summary>
	/// The first label drawn holds the running conversation text.
	/// </summary>
	string Text { get { return Frame.drawn.First(d => d.StartsWith("Label: ")); } }

	[Fact]
	public void EnteringTheTriggerRunsTheScriptThroughAnswersToBye()
	{
		Talk("NAME: Sage\n// a comment\nDESC: An old man.\nSAY Hello.\nASK \"Well?\" {\nKEY \"Yes\" {\nSAY Good.\nBYE\n}\nKEY \"No\" {\nBYE\n}\n}\n");
		Assert.True(Drawn("Box: Sage") && Drawn("Button: Proceed..."));
		Assert.Contains("An old man.\n\nSage:   Hello.", Text);
		GUISkin skin = GUI.skin;
		Frame.Run();
		Assert.Same(skin, GUI.skin);
		Assert.True(Locked);
		// While talking, the music is turned down to 0.2 and the player stays locked, and both are
		// undone about half a second after BYE.
		Assert.Equal(0.2f, AudioHandler.Instance.GetComponent<AudioSource>().volume);

		Click("Proceed...");
		Assert.Contains("Sage:   Well?", Text);
		Assert.True(Drawn("Button: Yes") && Drawn("Button: No") && !Drawn("Proceed"));

		Click("Yes");
		Assert.Contains("Sage:   Good.", Text);
		Click("Proceed...");
		Assert.False(Drawn("Box: Sage"));
		Assert.True(Locked);
		Run(0.5f);
		Assert.False(Locked);
		Assert.Equal(1, AudioHandler.Instance.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void OnlyThePlayerStartsADialogAndOnlyWhileAutoDialogHolds()
	{
		Talk("SAY Hi.\nBYE\n");
		Click("Proceed...");
		Run(0.5f);
		Touch(npc, Make<Collider>("Rock"));
		Assert.False(Drawn("Box: Sage"));
		npc.autoDialog = false;
		Touch(npc, player);
		Assert.False(Drawn("Box: Sage"));
	}

	[Fact]
	public void HasBlocksFollowFlagsAndJmpReturnsToItsLine()
	{
		// The first pass finds met unset and says once. SET then marks it, and JMP 2 leads back to
		// the HAS checks, which now give back and end. Split yielding two pieces shows that once
		// appeared a single time.
		Talk("LNE 2\nHAS !met {\nSAY once\n}\nHAS met {\nSAY back\nBYE\n}\nSET  met \nJMP 2\n");
		Assert.Contains("once", Text);
		Assert.DoesNotContain("back", Text);
		Click("Proceed...");
		Assert.Contains("back", Text);
		Assert.Equal(2, Text.Split("once").Length);
		Assert.True(FlagHandler.Instance.HasFlag("met"));
	}

	[Fact]
	public void CommandsGiveExperienceMoveCreatePlayAndStopTheProximityDialog()
	{
		Resource("Converse/hi.wav", "");
		// on a system that writes decimals with a comma
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture writes 1,5, so the asserts below pass only if the script's numbers are
		// read with a decimal point whatever the culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Talk("AUDPATH: Converse/\nCMD AXP 15\nCMD MOV 1.5;2;3\nCMD MVP 4;5.5;6\nCMD TXT hello\nCMD POX OFF\nCRT LightRain;7;8;9.5\nAUD hi\nBYE\n");
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(15, player.openStatPoints);
		Assert.Equal(new Vector3(1.5f, 2, 3), npc.transform.parent.position);
		Assert.Equal(new Vector3(4, 5.5f, 6), player.transform.position);
		Assert.False(npc.autoDialog);
		Assert.Equal(new Vector3(7, 8, 9.5f), Frame.Objects.Single(g => g.name == "LightRain(Clone)").transform.position);
		Assert.Contains("Sound: hi(Clone)", Frame.played);
	}

	[Fact]
	public void RndSkipsItsBlockAboutHalfTheTime()
	{
		Talk("SAY roll\nRND {\nCMD AXP 1\n}\nBYE\n");
		for (int i = 0; i < 40; i++)
		{
			Click("Proceed...");
			Touch(npc, player);
		}
		// Forty rolls at about even odds. The range only rules out the block running in none or in
		// all of them.
		Assert.InRange(player.openStatPoints, 1, 39);
	}

	[Fact]
	public void FlagsAreSetOnceAndTrimmed()
	{
		FlagHandler.Instance.SetFlag(" gate ");
		FlagHandler.Instance.SetFlag("gate");
		Assert.Single(FlagHandler.Instance.flags);
		Assert.True(FlagHandler.Instance.HasFlag("gate"));
		// Lookup does not trim, so the padded name is not found.
		Assert.False(FlagHandler.Instance.HasFlag(" gate "));
	}
}
