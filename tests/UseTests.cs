/*
 * Each test opens the island scene and acts through the held mouse button, keys and wheel. It then
 * reads damage, played sounds and animations, and the drawn GUI from Frame. The enemy there starts
 * with 30 health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Use and attack, the character window and the weather reset, in the island scene.</summary>
public class UseTests : GameTest
{
	Stats player, enemy;

	public UseTests()
	{
		Open("island");
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
		enemy = Frame.Objects.Single(g => g.name == "Enemy").GetComponent<Stats>();
	}

	static void Mouse(float seconds)
	{
		// Holds the button for seconds / 0.02 frames, setting it again before each frame.
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++)
		{
			Input.mouseButton = true;
			Frame.Run();
		}
	}

	[Fact]
	public void MeleeSwingsOncePerCooldownAndKillsTheEnemyAhead()
	{
		// The 33 frames give one swing for 11 damage, and five more frames bring a second. The
		// third hit, within 0.7 seconds, kills the enemy and grants 10 points.
		Mouse(0.66f);
		Assert.Equal(30 - 11, enemy.health);
		Assert.Equal("Animation: swing", Frame.played.Single(p => p.StartsWith("Animation")));
		Assert.StartsWith("Sound: splat", Frame.played.Last());
		Mouse(0.1f);
		Assert.Equal(30 - 22, enemy.health);
		Mouse(0.7f);
		Assert.Equal(10, player.openStatPoints);
		Assert.False(enemy.gameObject);
		Assert.Contains("Press > C < to level up!", Frame.drawn.Last(d => d.StartsWith("Label")));
	}

	[Fact]
	public void SpellsChantThenFlyAlongTheViewAfterSevenTenthsAndHitForTenPlusBonusPlusFire()
	{
		Wheel(1);
		Assert.True(Drawn("Texture: gesture0"));
		Mouse(0.02f);
		Assert.Contains("Animation: chant1", Frame.played);
		Run(0.6f);
		Assert.DoesNotContain(Frame.Objects, g => g.name == "Fireball(Clone)");
		Run(0.2f);
		// There is no fireball at 0.62 seconds but there is one at 0.82, so the cast lands in
		// between. Its velocity must point along the camera's view.
		Rigidbody spell = Frame.Objects.Single(g => g.name == "Fireball(Clone)").rigidbody;
		Vector3 view = Camera.main.transform.forward;
		Assert.Equal(1, Vector3.Dot(spell.velocity.normalized, view), 3);
		spell.gameObject.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
		// Expected 26 = 10 + 2 + fire 14, using the island player's fire of 14.
		Assert.Equal(30 - (10 + 2 + 14), enemy.health);

		SpellCaster caster = Camera.main.GetComponent<SpellCaster>();
		caster.showGesture(1);
		Assert.Equal(caster.gestures[1], caster.enchantGesture);
		Assert.Contains("Sound: chant1", Frame.played);
	}

	[Fact]
	public void UseOpensAnUnlockedDoorAndRattlesALockedOne()
	{
		player.transform.position = new Vector3(250, 137.6f, 199);
		Mouse(0.02f);
		// Skip(1) passes over the first played entry. A locked door only rattles.
		Assert.Equal(new[] { "Sound: rattle" }, Frame.played.Skip(1));
		DoorManager door = Frame.Objects.Single(g => g.name == "DoorPanel").GetComponent<DoorManager>();
		door.gameObject.SendMessage("Activate");
		Assert.Equal(Color.green, door.light.color);
		Run(1);
		Mouse(0.02f);
		Assert.Equal(new[] { "Sound: rattle", "Sound: creak", "Animation: dooropen" }, Frame.played.Skip(1));
		Run(3.1f);
		// About three seconds after opening, the door slams shut by itself, and the use never hurt
		// the enemy.
		Assert.Equal(new[] { "Sound: slam", "Animation: doorshut" }, Frame.played.Skip(4));
		Assert.Equal(30, enemy.health);
	}

	[Fact]
	public void CKeyOpensTheCharacterWindowWhereTenOpenPointsRaiseAStat()
	{
		player.openStatPoints = 25;
		Input.keysDown.Add(KeyCode.C);
		Frame.Run();
		Assert.True(Drawn("Box: Character") && Drawn("Label: Fire: 14") && Drawn("Label: Open stat points: 25"));
		Click("+ Fire");
		Click("+ Wind");
		Assert.Equal(15, player.fire);
		Assert.Equal(1, player.wind);
		// Each raise spends 10 points, so 25 - 20 leaves 5, too few for any further + button.
		Assert.Equal(5, player.openStatPoints);
		Assert.False(Drawn("Button: +"));
		Input.keysDown.Add(KeyCode.C);
		Frame.Run();
		Assert.False(Drawn("Character"));
	}

	[Fact]
	public void ResetWeatherClearsRainAndFog()
	{
		WeatherHandler.Instance.activateRain(true);
		WeatherHandler.Instance.activateFog(true, Color.clear);
		WeatherHandler.Instance.resetWeather();
		Assert.False(WeatherHandler.Instance.rain.activeSelf || RenderSettings.fog);
	}
}
