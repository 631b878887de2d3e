/*
 * Shows the end screen: a title logo, a credits box and a Quit button, with a cursor texture drawn
 * in place of the hidden system cursor. Start loads the dialog skin and switches the shared
 * WeatherHandler to automatic weather with fog and rain.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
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
	
	private bool showCreds = false;
	
	private float native_width= 1680;
	private float native_height= 1050;
	
	void Start () {

		skin = (GUISkin)Instantiate(Resources.Load("Dialog/DialogMenuSkin"));
		
		WeatherHandler.Instance.autoMode = true;
		// Color.clear leaves the current fog color as it is and only turns fog on.
		WeatherHandler.Instance.activateFog(true,Color.clear);
		WeatherHandler.Instance.activateRain(true);


		Screen.showCursor = false;
	}

	
	void OnGUI() {
		
		//Set Skin
		GUI.skin = skin;
		
		//Set Aspect dynamic
		float rx = Screen.width / native_width;
		// The layout is authored for 1680x1050 and scaled per axis. On an 840x525 screen rx and ry
		// are 0.5, so the Quit button at 1146,720 appears at 573,360.
		float ry = Screen.height / native_height;
		
		//Apply Transformations. (1 world unit , 1:1,1  scaling)
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 

		
		//Quit Button
		float rstBtX = 1146f;
		float rstBtY = 720f;
		
		//Groesse beider Akort Buttons
		float Sx= 484;
		float Sy = 410;
		
		if(GUI.Button(new Rect (rstBtX, rstBtY, Sx,100), "Quit"))
		{
			Application.Quit();
		}
		
		
		//TITLE:
		int cursorWidth = 72;
		int cursorHeight = 72;
		
		//Titel logo
		GUI.DrawTexture (new Rect (40f, 50f, 820f, 283f), titleLogo);
		
		//Credits:
		
		rstBtX = 1146f;
		rstBtY = 112f;
		
		//Groesse beider Akort Buttons
		Sx= 484;
		Sy = 584;
		
		GUI.Box(new Rect( rstBtX, rstBtY, Sx,Sy), "Credits");
		// The label shares the box's rect, so the text starts at the box's top edge.
		GUI.Label(new Rect( rstBtX , rstBtY , Sx,Sy), creds2);
		
		//Mouse cursor
		GUI.DrawTexture (new Rect (Event.current.mousePosition.x, Event.current.mousePosition.y, cursorWidth, cursorHeight), originalCursor);
		
	}
	
}
