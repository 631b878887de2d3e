/*
 * Checks the on-screen parts of the game: the pause and death menus, the HUD labels, the health
 * and mana bars and the compass. Each is made on its own object next to the player and judged by
 * the GUI calls Frame records.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	Stats player;

	public HudTests() { player = MakePlayer(); }

	[Fact]
	public void EscapePausesAndResumesF1ShowsHelp()
	{
		Make<PauseMenu>("HUD");
		Input.keysDown.Add(KeyCode.Escape);
		Frame.Run();
		Assert.True(Drawn("Box: Paused...") && Drawn("Button: Resume"));
		// Pausing stops game time and disables the mouse look.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Locked);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Locked || Drawn("Paused"));

		Input.keysDown.Add(KeyCode.Escape);
		Frame.Run();
		// Escape in two frames in a row pauses and then resumes, leaving no menu drawn.
		Input.keysDown.Add(KeyCode.Escape);
		Frame.Run();
		Assert.False(Locked || Drawn("Paused"));
		Input.keysHeld.Add(KeyCode.F1);
		Frame.Run();
		Assert.True(Drawn("Box: Help"));
	}

	[Fact]
	public void DeathLocksThePlayerAndRestartRestoresHealthTimeAndPosition()
	{
		Make<PauseMenu>("HUD");
		player.health = 0;
		Frame.Run();
		Assert.True(Drawn("Box: K I L L E D") && Locked);
		Click("Restart Quest");
		Assert.Equal(100, player.health);
		// Restart puts the player back on a fixed spawn point.
		Assert.Equal(new Vector3(261.69f, 137.6f, 196.9f), player.transform.position);
		Assert.False(Locked || Drawn("K I L L E D"));
		player.health = 0;
		Frame.Run();
		Click("Abandon Quest");
		Assert.True(Frame.quit);
	}

	[Fact]
	public void HudShowsAreaWeaponAndTheLevelUpHintFromTenPoints()
	{
		Make<GameHUD>("HUD");
		Make<Weapon>("Sword").transform.parent = player.transform;
		Player.Instance.gameArea = "Shore";
		player.openStatPoints = 9;
		Frame.Run();
		Assert.True(Drawn("Label: Shore") && Drawn("Label: waffe"));
		Assert.False(Drawn("level up"));
		player.openStatPoints = 10;
		Frame.Run();
		Assert.True(Drawn("Label: Press > C < to level up!"));
	}

	[Fact]
	public void BarsAreAsWideAsTheShareOf337()
	{
		Healthbar bar = Make<Healthbar>("HUD");
		bar.healthBar_health = new Texture2D { name = "health" };
		bar.healthBar_mana = new Texture2D { name = "mana" };
		player.health = 50;
		player.mana = 25;
		Frame.Run();
		// Width is 337 times the share of 100, so health 50 gives 168.5 and mana 25 gives 84.25.
		Assert.True(Drawn("Texture: health (626, 16, 168.5, 50)") && Drawn("Texture: mana (626, 16, 84.25, 50)"));
	}

	[Fact]
	public void NeedleTurnsToTheDestinationOnlyInNormalState()
	{
		Camera cam = Make<Camera>("Cam");
		cam.tag = "MainCamera";
		Compass compass = Make<Compass>("HUD");
		compass.needle = new Texture2D { name = "needle" };
		compass.destinationTransform = new GameObject("Gate") { transform = { position = new Vector3(10, 5, 0) } }.transform;
		Frame.Run();
		// The gate lies along +x from the player while the camera faces +z, which gives 90
		// degrees. Turning the camera by 135 degrees gives 90 - 135 = -45, drawn as 315.
		Assert.True(Drawn("Texture: needle (0, 850, 200, 200) rotated 90"));
		cam.transform.rotation = Quaternion.AngleAxis(135, Vector3.up);
		Frame.Run();
		Assert.True(Drawn("needle (0, 850, 200, 200) rotated 315"));
		// The Dialog state hides the needle.
		Player.Instance.FixPlayer(true);
		Frame.Run();
		Assert.False(Drawn("needle"));
	}
}
