/*
 * Checks the damage BattleHandler deals for spells and melee hits, and what a kill leaves behind.
 * The enemy starts with 100 health and the player is made as in the game. The constructor runs one
 * frame, so the scripts have started before any hit lands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	Stats player, enemy;

	public BattleTests()
	{
		player = MakePlayer();
		enemy = Make<Stats>("Enemy", new Vector3(1, 2, 3));
		enemy.gameObject.AddComponent<Collider>();
		enemy.deathExp = 7;
		Make<BattleHandler>("Battle").splatterSfx = new[] { new AudioClip { name = "splat" } };
		Frame.Run();
	}

	[Fact]
	public void SpellDamageIsTenPlusTheTypesStatOverSevenPlusFireAndAKillGivesExperience()
	{
		player.fire = 14;
		player.earth = 21;
		player.wind = 6;
		BattleHandler.Instance.projectileHitNPC(player.gameObject, enemy.gameObject, WeaponType.FIRE);
		// Expected 26 = 10 + 14 / 7 + fire 14. HOLY below gives 10 + 21 / 7 + 14 = 27, and EIS
		// gives 10 + 6 / 7 (which is 0) + 14 = 24.
		Assert.Equal(100 - 26, enemy.health);
		BattleHandler.Instance.projectileHitNPC(player.gameObject, enemy.gameObject, WeaponType.HOLY);
		Assert.Equal(74 - 27, enemy.health);
		BattleHandler.Instance.projectileHitNPC(player.gameObject, enemy.gameObject, WeaponType.EIS);
		Assert.Equal(47 - 24, enemy.health);
		Assert.Equal(0, player.openStatPoints);
		BattleHandler.Instance.projectileHitNPC(player.gameObject, enemy.gameObject, WeaponType.MAGIC);
		Assert.Equal(7, player.openStatPoints);
		// Destroy only takes effect when the frame ends, so the dead enemy still counts as alive
		// until Frame.Run.
		Assert.True(enemy.gameObject);
		Frame.Run();
		Assert.False(enemy.gameObject);
		Assert.Equal(new Vector3(1, 2, 3), Frame.Objects.Last(g => g.name == "LargeBloodEffect(Clone)").transform.position);
	}

	[Fact]
	public void MeleeDamageIsBasePlusConstitutionOverTenWithASplatter()
	{
		player.constitution = 25;
		BattleHandler.Instance.meleeHitNPC(player.gameObject, enemy.gameObject, new GameObject().AddComponent<Weapon>());
		// Expected 12 is the weapon's default base plus 25 / 10, which is 2.
		Assert.Equal(100 - 12, enemy.health);
		Assert.Contains("Sound: splat", Frame.played);
	}

	[Fact]
	public void SpellsHitAnythingButThePlayerAndVanish()
	{
		Impact spell = Make<Impact>("Fireball");
		spell.type = WeaponType.FIRE;
		Touch(spell, player);
		Assert.True(spell && player.health == 100);
		Touch(spell, Make<Collider>("Rock"));
		Assert.False(spell);
		spell = Make<Impact>("Fireball");
		Touch(spell, enemy);
		Assert.Equal(90, enemy.health);
	}
}
