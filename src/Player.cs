using UnityEngine;

/// <summary>
/// Managt die Spielfigur inklusive Inventar
/// und aktueller Orientierung.
/// </summary>
[RequireComponent( typeof(PlayerInventory) )]
[RequireComponent( typeof(Controller) )]
public class Player : MonoBehaviour {

	/// <summary>
	/// Mögliche Spielerzustände.
	/// </summary>
	public enum State{
		/// <summary>
		/// Player is resting somewhere.
		/// </summary>
		Idle,
		/// <summary>
		/// Player can move.
		/// </summary>
		Normal,
		/// <summary>
		/// Player does something actively, character cant move or
		/// alter the world state.
		/// </summary>
		Action,
		/// <summary>
		/// Player is in Dialog mode -> cant do actions or move.
		/// </summary>
		Dialog
	}
	/// <summary>
	/// FixPlayer switches this between Normal and Dialog; PauseMenu only reacts while Normal or paused.
	/// </summary>
	public State currState = State.Normal;

	public PlayerInventory inventory;

	public static GameObject goPlayer;
	
	/// <summary>
	/// Aktueller Ortsname.
	/// </summary>
	public string gameArea = string.Empty;
	
	/// <summary>
	/// Instanz dieser Klasse. (Singleton)
	/// </summary>
	private static Player instance = null;

	/// <summary>
	/// Erhalte eine Referenz auf die Spielerklasse.
	/// </summary>
	/// <value>Player</value>
	public static Player Instance{
		// Creates a persistent Player and looks up the tagged player object; a scene-placed Player
		// replaces it in Start, and the created one then removes itself in its own Start.
		get{
			if(instance == null){
				Debug.Log("Starte Player System.");
				GameObject c = new GameObject();
				instance = c.AddComponent<Player>();
				c.name = "Player";
				goPlayer = GameObject.FindGameObjectWithTag("Player");
				DontDestroyOnLoad(c);
			}
			return instance;
		}
	}
	
	void Start () {
		// Only the getter's Player has no parent; it gives way to a scene-placed Player that took over.
		if(transform.parent == null && instance != this){
			Destroy(gameObject);
			return;
		}
		// Touching Instance first guarantees the static reference exists before it is overwritten
		// with this component.
		Instance.enabled = true;
		instance = this;

		//Heil/Mana Refresh
		InvokeRepeating("RechargePlayer",10,2);
		
		//Vom Parent zum Conatiner!
		DontDestroyOnLoad(this.transform.root);

		Debug.Log("Startttttttttttttt");

		inventory = GetComponent<PlayerInventory>();
	}

	/// <summary>
	/// Values are capped after adding, so health never stays above maxHealth.
	/// </summary>
	private void RechargePlayer(){
		Stats s = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
		if(s == null) return;

		s.health+=3;
		s.mana+=3;

		if(s.health > s.maxHealth)s.health = s.maxHealth;
		if(s.mana > s.maxMana)s.mana = s.maxMana;
	}

	/// <summary>
	/// Deaktiviere die Spielfigur (Laufen/Mouselook)
	/// </summary>
	/// <param name="locked">true - Spielfigur wird deaktiviert.</param>
	public void FixPlayer(bool locked){
		// Locking blocks mouse look and movement and marks the player as in Dialog.
		currState = locked ? Player.State.Dialog: Player.State.Normal;

		MouseLook _ml = GameObject.FindGameObjectWithTag("Player").GetComponent<MouseLook>();
		_ml.enabled = !locked;
		
		CharacterMotor cm = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>();
		cm.enabled = !locked;
	

	}//fixplayer

	public void EnablePlayer(bool e){

		Debug.Log("ENABLING");

		goPlayer.SetActive(e);

	}
	
	/// <summary>
	/// Uses the held weapon on what lies within 3 ahead of the main camera: a door there is
	/// checked, a magic weapon casts, any other weapon swings and hits what has Stats.
	/// </summary>
	public void UseCurrItem(){
		if(currState != State.Normal || !inventory.HasWeapon())
			return;

		GameObject p = GameObject.FindGameObjectWithTag("Player");
		Weapon w = inventory.GetCurrentWeapon();
		RaycastHit hit;
		bool inReach = Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 3);

		if(inReach && hit.collider.GetComponent<DoorManager>()){
			hit.collider.GetComponent<DoorManager>().checkDoor();
		}else if(w.baseType == WeaponType.MAGIC){
			p.GetComponentsInChildren<SpellCaster>()[0].CastSpell(w);
		}else{
			w.playerModel.GetComponent<WeaponScript>().Attack();
			if(inReach && hit.collider.GetComponent<Stats>())
				BattleHandler.Instance.meleeHitNPC(p, hit.collider.gameObject, w);
		}
	}

	public void show(){

	}

}
