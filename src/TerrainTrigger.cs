/*
 * When a Player-tagged collider enters and this area's name differs from the last area applied, it
 * sets the skybox, weather, fog and music. It also stores the name for the HUD and shows it in
 * topic for textDur seconds.
 */
using UnityEngine;
using System.Collections;

public class TerrainTrigger : MonoBehaviour{
	public string name;		
	public AudioClip[] music;
	
	public bool autoWeather = true;
	public bool fog = false;
	
	public Color fogColor;
	public float fogChance;
	public float textDur = 4f;
	
	public float fogStart = 0;
	public float fogFinish;
	public float fogDens;	
	
	public float rainChance;
	
	/// <summary>
	/// Static, so all triggers share it; entering another trigger with the same name changes
	/// nothing.
	/// </summary>
	private static string lastTopic;
	public GUIText topic;
	
	public TextAsset converseScript;
	public Material skybox;
	
	void OnTriggerEnter(Collider col)
	{
		if(!col.gameObject.tag.Equals("Player"))
			return;
		
		Debug.Log("Terrain <"+name+"> has been triggert. Fog:"+fog+" Comparing last:"+lastTopic+" with this:"+name);
		// lastTopic starts null, and a non-null name never compares equal to null, so the first
		// area entered always applies.
		if(!name.CompareTo(lastTopic).Equals(0) )
		{
			WeatherHandler.Instance.setSkyBox(skybox);
			WeatherHandler.Instance.autoMode = autoWeather;
						
			WeatherHandler.Instance.activateFog(fog, fogColor);
			WeatherHandler.Instance.fogChance = fogChance;
			WeatherHandler.Instance.rainChance = rainChance;
			
			AudioHandler.Instance.SetAudioTracks(music);

			topic.text = name;
			lastTopic = name;
			
			Player.Instance.gameArea = name;
			StartCoroutine(GuiDisplayTimer());
		}
	}
	
	IEnumerator GuiDisplayTimer()
	{
        yield return new WaitForSeconds(textDur);
		topic.text = "";
	}
		
}
