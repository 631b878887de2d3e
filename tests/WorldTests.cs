/*
 * Checks world objects against a player made as in the game. These are teleporter gates and their
 * menu, zone triggers that set sky, weather, music and title, automatic weather, the playlist,
 * Health clamping, the orbit script and water tiles. Most act through OnTriggerEnter sent by
 * Touch, or through frames of 0.02 seconds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	Stats player;

	public WorldTests() { player = MakePlayer(); }

	Teleporter Gate(string name, Vector3 pos)
	{
		Teleporter t = Make<Teleporter>(name);
		t.name = name;
		t.pos = pos;
		// Dest is twice pos, so the asserts can tell which of the two a teleport used.
		t.dest = pos * 2;
		t.sfx = new AudioClip { name = "whoosh" };
		t.gameObject.AddComponent<AudioSource>();
		return t;
	}

	[Fact]
	public void TeleportersListEveryGateUsedAndMoveThePlayerToTheChosenOne()
	{
		Teleporter north = Gate("North", new Vector3(1, 0, 0)), south = Gate("South", new Vector3(0, 0, 5));
		Touch(north, player);
		Assert.True(Drawn("Box: Mata Jumppoint") && Drawn("Button: North") && !Drawn("Button: South"));
		Assert.True(Locked);
		Touch(south, player);
		// Every gate touched joins the menu list, so after the second touch both are offered.
		Assert.True(Drawn("Button: North") && Drawn("Button: South"));
		Click("North");
		Assert.Equal(north.pos, player.transform.position);
		Assert.Contains("Sound: whoosh", Frame.played);
		Assert.False(Locked || Drawn("Mata Jumppoint"));

		// a new scene's gate of the same name takes the old one's place
		Object.Destroy(north.gameObject);
		Frame.Run();
		north = Gate("North", new Vector3(2, 0, 0));
		Touch(north, player);
		Click("North");
		Assert.Equal(north.pos, player.transform.position);
	}

	[Fact]
	public void DirectTargetsAndALoneGateWithATargetGoToDest()
	{
		Teleporter direct = Gate("Direct", new Vector3(1, 0, 0));
		direct.directTarget = true;
		Touch(direct, player);
		Assert.Equal(direct.dest, player.transform.position);
		Assert.False(Drawn("Mata Jumppoint"));

		// Reset starts an empty scene, so the next case does not list the gates used above.
		Frame.Reset();
		player = MakePlayer();
		Teleporter lone = Gate("Lone", new Vector3(3, 0, 0));
		lone.hasDirectTarget = true;
		Touch(lone, player);
		// A lone listed gate with a target still opens the menu, and picking it sends the player
		// to dest, not pos.
		Click("Lone");
		Assert.Equal(lone.dest, player.transform.position);

		Frame.Reset();
		player = MakePlayer();
		Teleporter unlisted = Gate("Unlisted", new Vector3(4, 0, 0));
		unlisted.listTeleporter = false;
		unlisted.hasDirectTarget = true;
		Touch(unlisted, player);
		Assert.Equal(unlisted.dest, player.transform.position);
		Assert.False(Locked || Drawn("Mata Jumppoint"));
	}

	[Fact]
	public void EnteringANewZoneSetsSkyWeatherMusicAndTheTimedTitle()
	{
		TerrainTrigger zone = Make<TerrainTrigger>("Zone");
		zone.name = "Misty Shore " + Frame.realTime;
		zone.fog = true;
		zone.fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
		zone.fogChance = 0.3f;
		zone.rainChance = 0.4f;
		zone.skybox = new Material { name = "Night" };
		zone.music = new[] { new AudioClip { name = "track1" }, new AudioClip { name = "track2" } };
		zone.topic = Make<GUIText>("Title");
		Touch(zone, player);
		Assert.Equal(zone.skybox, RenderSettings.skybox);
		Assert.True(RenderSettings.fog);
		Assert.Equal(zone.fogColor, RenderSettings.fogColor);
		Assert.Equal(0.3f, WeatherHandler.Instance.fogChance);
		Assert.Equal(0.4f, WeatherHandler.Instance.rainChance);
		Assert.True(WeatherHandler.Instance.autoMode);
		Assert.Contains("Sound: track1", Frame.played);
		Assert.Equal(zone.name, zone.topic.text);
		Assert.Equal(zone.name, Player.Instance.gameArea);
		// The title is expected to clear within four seconds.
		Run(4);
		Assert.Equal("", zone.topic.text);

		Frame.played.Clear();
		// Touching the same zone again changes neither the title nor the music.
		Touch(zone, player);
		Assert.Equal("", zone.topic.text);
		Assert.Empty(Frame.played);
	}

	[Fact]
	public void AutoWeatherTurnsRainAndFogOnAndOffByChanceAndRainFollowsThePlayer()
	{
		WeatherHandler weather = WeatherHandler.Instance;
		weather.changeTime = 5;
		weather.rainChance = 1;
		// Chances of 1 and above turn both on within the first 2.1 seconds. Chances of 0 later
		// turn both off within one changeTime of 5 seconds.
		weather.fogChance = 1.2f;
		Run(2.1f);
		Assert.True(weather.rain.activeSelf && RenderSettings.fog);
		player.transform.position = new Vector3(9, 9, 9);
		// No frame runs between the move and the check, so the rain takes the player's position at
		// once.
		Assert.Equal(player.transform.position, weather.rain.transform.position);
		weather.rainChance = 0;
		weather.fogChance = 0;
		Run(5);
		Assert.False(weather.rain.activeSelf || RenderSettings.fog);
	}

	[Fact]
	public void PlaylistsStartAtTheFirstTrackAndStepWrappingWhenATrackEnds()
	{
		AudioHandler music = AudioHandler.Instance;
		music.changeTime = 1;
		music.SetAudioTracks(new[] { new AudioClip { name = "a", length = 0.5f }, new AudioClip { name = "b", length = 0.5f } });
		Run(5.9f);
		music.SetVolume(0.4f);
		Run(0.2f);
		// With half-second tracks, the list plays a, then b, then wraps back to a.
		Assert.Equal(new[] { "Sound: a", "Sound: b", "Sound: a" }, Frame.played);
		Assert.Equal(0.4f, music.GetComponent<AudioSource>().volume);
		music.PlayOneTime(new AudioClip { name = "fanfare", length = 3 });
		music.PlayEffect(new AudioClip { name = "bell" });
		Run(2);
		Assert.Equal(new[] { "Sound: fanfare", "Sound: bell" }, Frame.played.Skip(3));
	}

	[Fact]
	public void HealthIsClampedAndDeathTellsFreeAIUnlessInvincible()
	{
		Health health = Make<Health>("Wolf");
		FreeAI ai = health.gameObject.AddComponent<FreeAI>();
		Frame.Run();
		health.CurrentHealth = 150;
		Frame.Run();
		Assert.Equal(100, health.CurrentHealth);
		health.Invincible = true;
		health.CurrentHealth = -5;
		Frame.Run();
		// While invincible, setting health below zero leaves it at 100 and the AI alive.
		Assert.Equal(100, health.CurrentHealth);
		Assert.False(ai.IsDead);
		health.Invincible = false;
		health.CurrentHealth = -5;
		Frame.Run();
		Assert.Equal(0, health.CurrentHealth);
		// Without invincibility, -5 is clamped to 0 and the death reaches FreeAI.
		Assert.True(health.Dead && ai.IsDead);
	}

	[Fact]
	public void OrbitTurnsThirtyDegreesASecondAroundTheTarget()
	{
		RotateAround moon = Make<RotateAround>("Moon", new Vector3(3, 1, 2));
		moon.target = new GameObject("Tower") { transform = { position = new Vector3(2, 1, 2) } }.transform;
		Run(1);
		// At radius 1 around (2, 1, 2), turning 30 degrees about up moves the offset (1, 0, 0) to
		// (cos 30, 0, -sin 30).
		Assert.Equal(2 + Mathf.Cos(30 * Mathf.Deg2Rad), moon.transform.position.x, 4);
		Assert.Equal(2 - Mathf.Sin(30 * Mathf.Deg2Rad), moon.transform.position.z, 4);
	}

	[Fact]
	public void WaterTilesHandEachCameraToReflectionAndWaterBase()
	{
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		Make<Camera>("Cam");
		WaterTile tile = Make<WaterTile>("Tile");
		tile.transform.parent = Make<PlanarReflection>("Water").transform;
		tile.transform.parent.gameObject.AddComponent<WaterBase>();
		Make<WaterTile>("Lone").gameObject.AddComponent<WaterBase>();
		Frame.Run();
		// Standard error is pointed back at the console, so later output is not captured in the
		// writer.
		System.Console.SetError(new StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
		Assert.Contains("PlanarReflection: Tile for Cam", log.ToString());
		Assert.Contains("WaterBase: Tile for Cam", log.ToString());
		Assert.Contains("WaterBase: Lone for Cam", log.ToString());
		// A tile whose parent has PlanarReflection and WaterBase reports to both. The lone tile,
		// with WaterBase only on itself, reaches WaterBase alone.
		Assert.DoesNotContain("PlanarReflection: Lone", log.ToString());
	}
}
