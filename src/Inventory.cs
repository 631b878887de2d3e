using UnityEngine;
using System.Collections;

public class Inventory : MonoBehaviour 
{

	public ArrayList inventory = new ArrayList();

	/// <summary>
	/// Set in Awake; null until an Inventory exists in the scene.
	/// </summary>
	static Inventory instance;
	public static Inventory Instance{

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
	
	void Awake(){
		Inventory.instance = this;
	}
	
}
