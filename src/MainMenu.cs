/*
 * Draws the title menu: a box with Begin Quest, Credits and Abandon Quest buttons, the logo, a
 * credits panel on the right, and a cursor texture drawn last so it sits above the rest. Start
 * loads the dialog skin and turns on automatic weather with fog and rain. Reading Player.Instance
 * here creates the persistent Player if none exists yet.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GameObject player;
	
	public Texture2D titleLogo;
	
	public Texture2D originalCursor;
	
	private GUISkin skin;
	

	private string  creds2 = " pOTJam #3 2013\n dev: coderA*\n"+
		" #potjam @ quakenet\n"+
		" ---------------------\n"+
		" Dank an:\n helperB (orga)\n translatorC (English)\n"+
		" voiceD (synchro)\n voiceE (synchro)\n voiceF (synchro)\n"+
		" voiceG (synchro)\n"+
		" supportH (IRC Seelsorge)\n"+
		" Opengameart.org\n"+
		" Jamendo.com\n";
	
	
	private string creds1 = " pOTJam #3 2013\n dev: coderA*\n"+
		" #potjam @ quakenet\n";

	private bool showCreds = false;
	
	private float native_width= 1680;
	private float native_height= 1050;
	
	void Start () {

		skin = (GUISkin)Instantiate(Resources.Load("Dialog/DialogMenuSkin"));
		
		WeatherHandler.Instance.autoMode = true;
		WeatherHandler.Instance.activateFog(true,Color.clear);
		WeatherHandler.Instance.activateRain(true);

		Debug.Log( "curr State:" + Player.Instance.currState );

		Screen.showCursor = false;
	}

	
	void OnGUI() {
		
		//Set Skin
		GUI.skin = skin;
		
		//Set Aspect dynamic
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		//Apply Transformations. (1 world unit , 1:1,1  scaling)
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 
		
		//Start und Credits
		float rstBtX = 100f;
		// The buttons sit at offsets 60, 170 and 280 inside the box, each 100 high, which leaves
		// 10 between them.
		float rstBtY = 570f;
		
		//Groesse beider Akort Buttons
		float Sx= 650;
		float Sy = 410;
		
		// Menü Box
		GUI. Box( new Rect( rstBtX, rstBtY, Sx,Sy), "Valkyrs are calling...");
		
		//PLAY Btn
		if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 60, Sx - 40,100), "Begin Quest"))
		{
			// WeatherHandler survives the level load, so turning auto mode off here stops its
			// timed ChangeWeather calls from changing the weather in the island level.
			WeatherHandler.Instance.autoMode = false;
			
			//Erstes Level laden
			Application.LoadLevel("island");
		}
		
		//Credits Btn
		if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 170, Sx - 40,100), "Credits"))
		{
			// Each click flips between the short and the full credits, and the panel grows from
			// 200 to 584 high to fit the full text.
			showCreds = !showCreds;
		}
		
		//Quit Btn
		if(GUI.Button(new Rect (rstBtX + 20, rstBtY + 280, Sx - 40,100), "Abandon Quest"))
		{
			Application.Quit();
		}
		
		//TITLE:
		int cursorWidth = 72;
		int cursorHeight = 72;
		
		//Titel logo
		GUI.DrawTexture (new Rect (40f, 150f, 820f, 283f), titleLogo);
		
		//Credits:
		
		rstBtX = 1146f;
		rstBtY = 112f;
		
		//Groesse beider Akort Buttons
		Sx= 484;
		Sy = showCreds ? 584 : 200;
		
		if(!showCreds){
			GUI.Box(new Rect( rstBtX, rstBtY, Sx,Sy), "-----");
			GUI.Label(new Rect( rstBtX , rstBtY , Sx,Sy), creds1);
		}
		if(showCreds){
		GUI.Box(new Rect( rstBtX, rstBtY, Sx,Sy), "-----");
			GUI.Label(new Rect( rstBtX , rstBtY , Sx,Sy), creds2);
		}

		//Mouse cursor
		GUI.DrawTexture (new Rect (Event.current.mousePosition.x, Event.current.mousePosition.y, cursorWidth, cursorHeight), originalCursor);
		
	}
	
}
