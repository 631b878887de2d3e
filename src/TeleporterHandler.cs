using UnityEngine;
using System.Collections;

public class TeleporterHandler : MonoBehaviour {


	private bool menuEnabled = false;
	private Texture2D originalCursor;

	/// <summary>
	/// Keyed by teleporter name; every list teleporter used once stays listed as a menu destination.
	/// </summary>
	private Hashtable teleporterTable = new Hashtable();

	/// <summary>
	/// Layout is authored for 1680x1050 and scaled to the real screen in OnGUI.
	/// </summary>
	private float native_width = 1680;
	private float native_height = 1050;

	private static TeleporterHandler instance = null;
	
	public static TeleporterHandler Instance{
		get{
			if(instance == null){
				Debug.Log("Starte Teleport System.");
				GameObject go = new GameObject();
				instance = go.AddComponent<TeleporterHandler>();
				go.name = "Teleporthandler";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	
	void OnGUI() {
		if(!menuEnabled)return;
		
		//Set Aspect dynamic
		float rx = Screen.width / native_width;
		// Scales x and y separately, so other aspect ratios stretch the menu.
		float ry = Screen.height / native_height;
		
		//Apply Transformations. (1 world unit , 1:1,1  scaling)
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 
		
		//Eintraege in der Liste!
		int ehV = teleporterTable.Count;
		
		//Eintrag Groesse
		int ehBt = 100;
		//Abstand der Buttons
		int ahV = 110;
		
		//Draw Window Box
		float Lx = 600f;
		float Ly = 400f;
		float Bx= 400f;
		//Fensterbox Groesse H
		
		float Hi= (ehV*ehBt) +80;
		GUI. Box( new Rect( Lx, Ly, Bx, Hi+20f), "Mata Jumppoint");
		
		
		//Add Buttons - one per option
		int buttonNumber = 0;
		// Iterates over a copy so the table can change during a button callback.
		foreach(DictionaryEntry e in (Hashtable)teleporterTable.Clone()) {
			// Make a button. We check if it has been clicked
			if(GUI.Button(new Rect (Lx+10, Ly+90 + buttonNumber * ahV, Bx -20f,ehBt), (string)e.Key)) {
				TeleportPlayer((Teleporter)e.Value);
			}
			buttonNumber++;
		}
		
		//Mouse cursor
		int cursorWidth = 72;
		int cursorHeight = 72;
		
		if(originalCursor != null)
			GUI.DrawTexture (new Rect (Event.current.mousePosition.x, Event.current.mousePosition.y, cursorWidth, cursorHeight), originalCursor);
		
	}
	
	void Start () {
		// The system cursor is hidden; a texture cursor is drawn in OnGUI instead.
		Screen.showCursor = false;
		
		originalCursor = (Texture2D)Instantiate(Resources.Load("cursor"));
	}

	/// <summary>
	/// Shows the teleport menu.
	/// </summary>
	/// <param name="t">Teleporter Object.</param>
	public void ShowTeleportMenu(Teleporter t){

		//Add new one to list:
		if(t.listTeleporter && (Teleporter)teleporterTable[t.name] == null){
			Debug.Log("Adding Teleporter to List.");
			teleporterTable[t.name] = t;
		}

		if(t.directTarget || teleporterTable.Count==0){
			TeleportPlayer(t);
		}else{
			//Show menu
			Player.Instance.FixPlayer(true);
			// Player stays locked until TeleportPlayer releases it.
			menuEnabled = true;
		}
	}

	public void TeleportPlayer(Teleporter t){

		Debug.Log("Teleporting...");

		menuEnabled = false;

		//Play teleport sound
		t.audio.PlayOneShot(t.sfx);

		//Bedingungen fuer direct target.
		bool dT = t.directTarget;
		// Falls back to the direct destination when no other list entries exist: an empty table
		// for a non-list teleporter, or only itself for a list one.
		if(!dT && ((!t.listTeleporter && teleporterTable.Count==0) ||
		   (t.listTeleporter && teleporterTable.Count==1))
		   && t.hasDirectTarget){

			dT = true;
		}
		
		//Target is to be used.
		GameObject.FindGameObjectWithTag("Player").transform.position = 
			(dT) ? t.dest : t.pos;
		
		Player.Instance.FixPlayer(false);
	}
	
}
