/*
 * Runs the in-game pause, death and help overlays for the tagged player. Update reads Escape, F1
 * and the player's health to set paused, help and dead, and OnGUI then draws only the panels those
 * flags ask for. Pausing freezes time through Time.timeScale and locks movement with
 * Player.FixPlayer; Resume and Restart undo both.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	
	public Texture2D titleLogo;
	
	public Texture2D originalCursor;
	
	private GUISkin skin;

	//SinglePlayer = Pause Spiel anhalten
	public bool paused = false;

	public Stats playerStats;

	public bool dead = false;
	public bool help = false;
	
	private float native_width= 1680;
	private float native_height= 1050;

	/// <summary>
	/// Only acts in Normal state or while paused, so pause and death are ignored during dialogs.
	/// </summary>
	void Update(){
		if(Player.Instance.currState != Player.State.Normal && !paused)return;

		if(playerStats.health <= 0){
			// FixPlayer(true) sets the state to Dialog, so from the next frame on the first check
			// returns early until Restart unlocks the player.
			dead = true;
			Player.Instance.FixPlayer(true);
			return;
		}


		if(Input.GetKey(KeyCode.F1)){
			help = true;
		}else{
			help = false;
		}
		
		
		// The else-if keeps a single Escape press from pausing and unpausing in the same frame.
		// Update still runs at timeScale 0, so Escape can also resume.
		if(Input.GetKeyDown(KeyCode.Escape) && !paused){
			paused = true;
			
			Player.Instance.FixPlayer(true);
			Player.Instance.currState = Player.State.Dialog;
			
			Time.timeScale = 0.0f;
		}else if(Input.GetKeyDown(KeyCode.Escape) && paused){
			paused = false;
			
			Player.Instance.FixPlayer(false);
			Player.Instance.currState = Player.State.Normal;
			
			Time.timeScale = 1.0f;
		}
	}

	void Start () {

		playerStats = 
			GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();

		skin = (GUISkin)Instantiate(Resources.Load("Dialog/DialogMenuSkin"));

		Screen.showCursor = false;
	}

	
	void OnGUI() {

		// Holding F1 alone shows the help box and the logo, but no buttons or cursor.
		if(paused==false && dead==false && !help)return;
		
		//Set Skin
		GUI.skin = skin;

		
		//Set Aspect dynamic
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		//Apply Transformations. (1 world unit , 1:1,1  scaling)
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 
		

		
		//Fenster Menu
		float rstBtX = 1178f;
		float rstBtY = 373f;
		
		//Groesse beider Akort Buttons
		float Sx= 370;
		float Sy = 300;
		
		// Pause Menü
		if(paused && !dead){

			GUI.Box(new Rect( rstBtX, rstBtY, Sx,Sy), "Paused...");

			//Resume Btn
			if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 60, Sx - 40,100), "Resume"))
			{
				paused = false;
				Time.timeScale = 1.0f;
				
				Player.Instance.FixPlayer(false);
			}
		}else if(dead){

			GUI.Box(new Rect( rstBtX, rstBtY, Sx,Sy), "K I L L E D");

			if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 60, Sx - 40,100), "Restart Quest")){

				Time.timeScale = 1.0f;
				
				Player.Instance.FixPlayer(false);
				
				paused = false;
				// Clearing dead lets Update act again, since FixPlayer(false) has just restored
				// the Normal state. Health is refilled in this same call, before the next Update,
				// so it cannot trigger death again.
				dead = false;

				Stats s = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
				s.health = s.maxHealth;


				//Resetting to starting point
				GameObject.FindGameObjectWithTag("Player").transform.position =
					new Vector3(261.69f,137.6f,196.9f);


			}
		}






		// Abandon Quest is shared by the pause and death panels and sits at the same position in
		// both.
		if(paused || dead){
			
			//Quit Btn
			if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 170, Sx - 40,100), "Abandon Quest"))
			{
				Application.Quit();
			}
		}


		
		if(help){
			
			//Hilfetext
			GUI.Box(new Rect( 136, 493, 533,260), "Help");
			GUI.Label(new Rect( 146 , 523 , 523,250), "Press C -> Character\nLeftClick -> Use/Attack\nMousewheel -> Weapon switch");

		}

		
		//TITLE:
		int cursorWidth = 72;
		int cursorHeight = 72;
		
		//Titel logo
		GUI.DrawTexture (new Rect (40f, 150f, 820f, 283f), titleLogo);


		//Mouse cursor
		if(paused || dead)
		GUI.DrawTexture (new Rect (Event.current.mousePosition.x, Event.current.mousePosition.y, cursorWidth, cursorHeight), originalCursor);
		
	}
}
