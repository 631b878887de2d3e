using UnityEngine;

/// <summary>
/// Managed world weather changes.
/// </summary>
public class WeatherHandler : MonoBehaviour {

	/// <summary>
	/// Regenstärke.
	/// </summary>
	public int rainInstensity;

	/// <summary>
	/// SONNENLICHT.
	/// </summary>
	public GameObject sun;
	/// <summary>
	/// REGEN.
	/// </summary>
	public GameObject rain;

	public AudioClip lightning;
	public Light lightningFlash;

	/// <summary>
	/// Wetterzyklus nebst aktueller Bedingung.
	/// </summary>
	public bool autoMode = true;

	/// <summary>
	/// Zeigt GUI
	/// </summary>
	public bool showGui = true;

	/// <summary>
	/// defines seconds between weather changes in auto mode.
	/// </summary>
	public int changeTime = 300;

	/// <summary>
	/// defines chance of raining at change cycle
	/// </summary>
	public float rainChance = 0.7f;
	/// <summary>
	/// defines chance of lightning at change cycle if raining.
	/// </summary>
	public float lightningChance = 0.2f;
	/// <summary>
	/// defines chance of fog while raining at change cycle.
	/// </summary>
	public float fogChance = 0.9f;
	
	#region Public Methods
	/// <summary>
	/// Set custom static skybox.
	/// </summary>
	/// <param name="sb">Skybox material.</param>
	public void setSkyBox(Material sb){

		RenderSettings.skybox = sb;
	
	}
	
	/// <summary>
	/// Activates the rain particles.
	/// </summary>
	/// <param name="enable">- Regen erwünscht.</param>
	public void activateRain(bool enable){
		
		if(enable){
			//instantiate rain/load
			if(!rain){
				rain = Resources.Load("LightRain") as GameObject;
				rain = Instantiate(rain) as GameObject;
			}
			Debug.Log("rain is okay!");
			rain.SetActive(true);
			rain.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;
			// Parented to the player so the rain follows movement.
			rain.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
		}else{
			if(rain){
				rain.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Zeigt Nebel an.
	/// </summary>
	/// <param name="enable">- Nebel erwünscht.</param>
	public void activateFog(bool enable,Color col){
		
		RenderSettings.fog = enable;
		
		// Color.clear means keep the current fog colour.
		if(col != Color.clear){
			RenderSettings.fogColor = col;
		}
		
		if(enable){
			Debug.Log("rain is okay!");
		}
	}
	
	/// <summary>
	/// Resets the weather to default (clear)
	/// </summary>
	public void resetWeather(){
		activateRain(false);
		activateFog(false,Color.clear);
	}
	#endregion
	

	
	/// <summary>
	/// Lower-case name, so Unity does not call this as its OnGUI message.
	/// </summary>
	private void onGui(){
		if(showGui){
			GUI.Box(new Rect (510, 20, 500, 500), "Weather Control");
			
			if(GUI.Button(new Rect (520, 40, 480, 100), "Random Weather") ) {
				autoMode = true;
				ChangeWeather();
			}
			
			if(GUI.Button(new Rect (520, 150, 480, 100), "Reset") ) {
				resetWeather();
			}
		}
	}

	//SINGLETON PATTERN -> die Klasse ist nur einmal instanzierbar!
	private static WeatherHandler instance = null;

	public static WeatherHandler Instance{
		get{
			if(instance == null){
				Debug.Log("Starte Wetter System.");
				GameObject go = new GameObject();
				instance = go.AddComponent<WeatherHandler>();
				go.name = "Weatherhandler";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	void Start () {
		// First change after 2 seconds, then every changeTime seconds; changing changeTime later
		// has no effect on the running repeat.
		InvokeRepeating("ChangeWeather",2.0f,changeTime);
	}
	
	private void ChangeWeather(){
		
		if(autoMode){
			Debug.Log("Changing weather...");
			
			if(Random.value<= rainChance){
				activateRain(true);
			}else{
				activateRain(false);
			}
			
			// Active rain adds 0.1 to the roll, which lowers the chance of fog. Example: with
			// fogChance 0.9, fog chance drops to 0.8 while raining.
			if( Random.value + ( (rain && rain.activeSelf) ? 0.1f :0)  <= fogChance){
				activateFog(true,Color.clear);
			}else{
				activateFog(false,Color.clear);
			}
		}
		
	}
}
