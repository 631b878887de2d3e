// The game's scenes, built in code with its own components for Application.LoadLevel: the fewest
// objects that let a user reach each part of the game. Textures, sounds and materials are blank
// objects with a name.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// These names are what Application.LoadLevel and the program's first argument take; "menu"
		// is the default.
		Frame.scenes["menu"] = Menu;
		Frame.scenes["island"] = Island;
		Frame.scenes["credits"] = CreditsScene;
	}

	static Texture2D Texture(string name) { return new Texture2D { name = name }; }
	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set first, so the position given is the world position, not one relative
		// to the parent.
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	/// <summary>A trigger the player walks into.</summary>
	static T Trigger<T>(string name, Vector3 position, Transform parent = null) where T : Component
	{
		GameObject g = Make(name, position, parent);
		g.AddComponent<Collider>().isTrigger = true;
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}

	static void Menu()
	{
		// The camera is tagged Player so the "goto" command has an object to move in this scene
		// too.
		Make("Camera", Vector3.zero).AddComponent<Camera>().tag = "Player";
		MainMenu menu = Make("Menu", Vector3.zero).AddComponent<MainMenu>();
		menu.titleLogo = Texture("title");
		menu.originalCursor = Texture("cursor");
	}

	static void CreditsScene()
	{
		Make("Camera", Vector3.zero).AddComponent<Camera>().tag = "Player";
		Credits credits = Make("Credits", Vector3.zero).AddComponent<Credits>();
		credits.titleLogo = Texture("title");
		credits.originalCursor = Texture("cursor");
	}

	static void Island()
	{
		// This is the same point the restart test expects the player back at.
		Vector3 start = new Vector3(261.69f, 137.6f, 196.9f);
		GameObject hero = Make("Hero", start);
		hero.tag = "Player";
		Stats stats = hero.AddComponent<Stats>();
		stats.fire = 14;
		stats.constitution = 10;
		hero.AddComponent<MouseLook>();
		hero.AddComponent<CharacterMotor>();
		hero.AddComponent<AudioSource>();
		hero.AddComponent<Collider>();

		// Two units above the hero, the height the head-motion test holds as the bobbing midpoint.
		GameObject cam = Make("Camera", start + Vector3.up * 2, hero.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<HeadMotion>();
		SpellCaster caster = cam.AddComponent<SpellCaster>();
		caster.originPos = cam;
		caster.ani = cam.AddComponent<Animation>();
		caster.gestures = new[] { Texture("gesture0"), Texture("gesture1") };
		caster.chantSfx = new[] { Sound("chant0"), Sound("chant1") };

		Weapon sword = Make("Sword", start, hero.transform).AddComponent<Weapon>();
		// Component.name renames the object itself, so the staff's object below becomes "Fire
		// Staff", the name commands must use.
		sword.name = "Sword";
		sword.playerModel = Make("SwordModel", start, cam.transform);
		sword.playerModel.AddComponent<Animation>();
		sword.playerModel.AddComponent<WeaponScript>().attackStr = "swing";

		Weapon staff = Make("Staff", start, hero.transform).AddComponent<Weapon>();
		staff.name = "Fire Staff";
		staff.type = WeaponType.FIRE;
		staff.baseType = WeaponType.MAGIC;
		staff.playerModel = Make("StaffModel", start, cam.transform);
		// Only the sword's model shows at the start.
		staff.playerModel.SetActive(false);
		GameObject fireball = new GameObject("Fireball");
		fireball.AddComponent<Impact>().type = WeaponType.FIRE;
		fireball.AddComponent<Rigidbody>();
		fireball.AddComponent<Collider>().isTrigger = true;
		staff.spellPrefab = Frame.Prefab(fireball);

		Stats enemy = Make("Enemy", start + new Vector3(0, 2, 2), null).AddComponent<Stats>();
		// By the battle test's rule, a fire spell with fire 14 deals 10 + 14/7 + 14 = 26, so a
		// second one kills this enemy.
		enemy.health = enemy.maxHealth = 30;
		enemy.deathExp = 10;
		enemy.gameObject.AddComponent<Collider>();
		Make("BattleHandler", Vector3.zero).AddComponent<BattleHandler>().splatterSfx = new[] { Sound("splat1"), Sound("splat2") };

		// The trigger is a child of the Sage model at the same point; the renaming below calls the
		// trigger object "Old Sage", the name "touch" needs.
		NPC sage = Trigger<NPC>("Talk", new Vector3(270, 137.6f, 200), Make("Sage", new Vector3(270, 137.6f, 200)).transform);
		sage.name = "Old Sage";
		// Read, as in the dialog tests, from Converse/sage.txt.
		sage.converseScript = "sage";

		Teleporter north = Trigger<Teleporter>("NorthGate", new Vector3(300, 140, 300));
		north.name = "North Gate";
		north.pos = new Vector3(300, 140, 303);
		north.dest = new Vector3(320, 150, 330);
		north.hasDirectTarget = true;
		north.sfx = Sound("teleport");
		Teleporter south = Trigger<Teleporter>("SouthShore", new Vector3(200, 137.6f, 150));
		south.name = "South Shore";
		south.pos = new Vector3(200, 137.6f, 153);
		// Both teleporters share one clip object.
		south.sfx = north.sfx;

		GameObject hud = Make("HUD", Vector3.zero);
		hud.AddComponent<GameHUD>();
		Healthbar bar = hud.AddComponent<Healthbar>();
		bar.healthBar = Texture("bar");
		bar.healthBar_health = Texture("health");
		bar.healthBar_mana = Texture("mana");
		PauseMenu pause = hud.AddComponent<PauseMenu>();
		pause.titleLogo = Texture("title");
		pause.originalCursor = Texture("cursor");
		Compass compass = hud.AddComponent<Compass>();
		compass.compass = Texture("compass");
		compass.needle = Texture("needle");
		// The needle points to the North Gate trigger.
		compass.destinationTransform = north.transform;

		TerrainTrigger zone = Trigger<TerrainTrigger>("Shore", start);
		zone.name = "Misty Shore";
		zone.music = new[] { Sound("shore1"), Sound("shore2") };
		zone.fog = true;
		zone.fogColor = new Color(0.6f, 0.6f, 0.7f, 1);
		zone.fogChance = 0.5f;
		zone.rainChance = 0.3f;
		zone.skybox = new Material { name = "cloudy" };
		// Every GUIText is printed as a "Text:" line, so this shows the area title.
		zone.topic = Make("AreaTitle", Vector3.zero).AddComponent<GUIText>();

		GameObject door = Make("Door", new Vector3(250, 137.6f, 201));
		door.AddComponent<Animation>();
		// The panel sits two units above the door and is its child, so it moves with the door.
		DoorManager panel = Make("DoorPanel", new Vector3(250, 139.6f, 201), door.transform).AddComponent<DoorManager>();
		panel.gameObject.AddComponent<AudioSource>();
		panel.gameObject.AddComponent<Light>();
		panel.gameObject.AddComponent<Collider>();
		panel.doorOpenSound = Sound("creak");
		panel.doorShutSound = Sound("slam");
		panel.doorLockedSound = Sound("rattle");

		GameObject water = Make("Water", new Vector3(240, 130, 240));
		water.AddComponent<PlanarReflection>();
		water.AddComponent<WaterBase>();
		Make("WaterTile", water.transform.position, water.transform).AddComponent<WaterTile>();

		Make("Raven", new Vector3(285, 150, 220)).AddComponent<RotateAround>().target = Make("Tower", new Vector3(280, 137.6f, 220)).transform;
	}
}
