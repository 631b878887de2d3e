using UnityEngine;
using System.Collections;

public class PlayerInventory : MonoBehaviour 
{

	public ArrayList inventory = new ArrayList();

	/// <summary>
	/// Set in Awake; null until a PlayerInventory exists in the scene.
	/// </summary>
	static PlayerInventory instance;
	public static PlayerInventory Instance{

		get{
			return instance;
		}

	}

	public void OnApplicationQuit()
	{
		// Cleared on quit so the static does not point to a destroyed object.
		instance = null;
	}

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
	
	public void CellPickup()
	{
	}
	
	public void enableHUD()
	{
	}

	/// <summary>
	/// Index of the held weapon among the Weapon components under the object tagged Player.
	/// </summary>
	int current = 0;

	/// <summary>
	/// Looked up on each call, since every scene has its own player object.
	/// </summary>
	Weapon[] Weapons()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<Weapon>();
	}

	public bool HasWeapon()
	{
		return Weapons().Length > 0;
	}

	public Weapon GetCurrentWeapon()
	{
		Weapon[] weapons = Weapons();
		return weapons[current % weapons.Length];
	}

	/// <summary>
	/// Steps forward or back, wrapping around, and shows only the held weapon's playerModel.
	/// </summary>
	public void NextItem(bool forward)
	{
		Weapon[] weapons = Weapons();
		if(weapons.Length == 0)
			return;

		current = (current + (forward ? 1 : weapons.Length - 1)) % weapons.Length;
		foreach(Weapon w in weapons)
			if(w.playerModel)
				w.playerModel.SetActive(w == weapons[current]);
	}
	
	void Awake(){
		PlayerInventory.instance = this;
	}
	
}
