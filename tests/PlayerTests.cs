/*
 * Checks the player's controls: weapon switching with the mouse wheel, locking for dialogs, health
 * and mana regeneration, head bobbing, and which Player object counts as Player.Instance. Weapons
 * are children of the player, each with a model object that is shown only while it is the current
 * weapon.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	Stats player;

	public PlayerTests() { player = MakePlayer(); }

	Weapon Carry(string name)
	{
		Weapon w = Make<Weapon>(name);
		w.name = name;
		w.transform.parent = player.transform;
		w.playerModel = new GameObject(name + "Model");
		return w;
	}

	[Fact]
	public void WheelStepsThroughWeaponsWrappingAtMostOncePerTenthOfASecond()
	{
		Weapon sword = Carry("Sword"), staff = Carry("Staff"), axe = Carry("Axe");
		_ = Player.Instance; // made by the HUD in the game; it carries the Controller
		Wheel(1);
		Assert.Equal(staff, PlayerInventory.Instance.GetCurrentWeapon());
		Assert.True(staff.playerModel.activeSelf && !sword.playerModel.activeSelf && !axe.playerModel.activeSelf);
		Wheel(1);
		// A second turn within a tenth of a second is ignored.
		Assert.Equal(staff, PlayerInventory.Instance.GetCurrentWeapon());
		Run(0.1f);
		Wheel(1);
		Wheel(0);
		Run(0.1f);
		Wheel(1);
		// Staff moved on to axe, the zero turn did nothing, and the next step wraps from axe to
		// sword. Turning back from sword then wraps to axe.
		Assert.Equal(sword, PlayerInventory.Instance.GetCurrentWeapon());
		Run(0.1f);
		Wheel(-1);
		Assert.Equal(axe, PlayerInventory.Instance.GetCurrentWeapon());
	}

	[Fact]
	public void FixPlayerLocksAndFreesAndStatsRegainEveryTwoSecondsAfterTen()
	{
		Player.Instance.FixPlayer(true);
		Assert.True(Locked && !player.GetComponent<CharacterMotor>().enabled);
		Assert.Equal(Player.State.Dialog, Player.Instance.currState);
		Player.Instance.FixPlayer(false);
		Assert.False(Locked || !player.GetComponent<CharacterMotor>().enabled);
		Assert.Equal(Player.State.Normal, Player.Instance.currState);

		player.health = 50;
		player.mana = 99;
		Run(9.9f);
		Assert.Equal(50, player.health);
		Run(0.2f);
		// Nothing regenerates before ten seconds. At 10.1 seconds health gains 3 and mana stops at
		// its cap of 100, then health gains 3 more every two seconds.
		Assert.Equal(53, player.health);
		Assert.Equal(100, player.mana);
		Run(2);
		Assert.Equal(56, player.health);

		Player.Instance.EnablePlayer(false);
		Assert.False(player.gameObject.activeSelf);
	}

	[Fact]
	public void CameraBobsWhileMovingAndReturnsToMidpoint()
	{
		HeadMotion head = Make<HeadMotion>("Cam");
		head.transform.parent = player.transform;
		Input.axes["Vertical"] = 1;
		Run(0.1f);
		Assert.Equal(2 + Mathf.Sin(4 * 0.18f) * 0.2f, head.transform.localPosition.y, 4);
		Input.axes["Vertical"] = 0;
		Frame.Run();
		Assert.Equal(2, head.transform.localPosition.y);
	}

	[Fact]
	public void ThePlayerPlacedInASceneStaysTheOneThatActsAndRecharges()
	{
		Player placed = Make<Player>("Body");
		placed.transform.parent = new GameObject("Container").transform;
		player.health = 50;
		Run(10.1f);
		Assert.Same(placed, Player.Instance);
		Assert.Equal(53, player.health);
	}
}
