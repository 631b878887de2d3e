using UnityEngine;
using System.Collections;

/// <summary>
/// Globale Verwaltung aller gesetzten Systemflags.
/// </summary>
public class FlagHandler : MonoBehaviour {
	
	/// <summary>
	/// Eingetragene Flags in dieser Session.
	/// </summary>
	public ArrayList flags = new ArrayList();
	
	//SINGLETON PATTERN -> die Klasse ist nur einmal instanzierbar!
	private static FlagHandler instance = null;
	
	#region Public
	
	/// <summary>
	/// Setzt ein Flag, das vom Quest überprüft werden kann.
	/// </summary>
	/// <param name="flag">System Quest Flag</param>
	public void SetFlag(string flag){
		
		//Restore safety - dont put existent flags.
		if( ! flags.Contains(flag.Trim()) ){
			// Flags are stored trimmed and only once, so setting the same flag twice has no
			// effect.
			flags.Add(flag.Trim());
		}
		
	}//setflag
	
	/// <summary>
	/// Überprüft auf ein vorhandenes Quest-Flag.
	/// </summary>
	/// <param name="flag">Flag ID</param>
	/// <returns>- Systemflag ist vorhanden.</returns>
	public bool HasFlag(string flag){
		
		// The query is not trimmed, so a lookup with surrounding spaces will not match a stored
		// flag.
		return flags.Contains(flag);
		
	}//hasflag
	
	/// <summary>
	/// Zeigt eine Liste aller gesetzten Quest-Flags im
	/// Konsolenfenster an.
	/// </summary>
	public void ShowFlags(){
		
		Debug.Log("Flags:");
		foreach(string n in flags){
			Debug.Log("> "+n+" <");
		}
		
	}//showflags
	#endregion
	
	/// <summary>
	/// Gibt Zugriff auf die Instanz dieser Klasse (SINGLETON PATTERN).
	/// Hierdurch ist es z.B möglich Flags aus allen anderen Scripts
	/// im gleichen Thread zu setzen/prüfen:
	/// 
	/// FlagHandler.Instance.HasFlag
	/// </summary>
	/// <value>Die einzige Instanz dieser Klasse im Thread.</value>
	public static FlagHandler Instance{
		// First access creates a persistent host object, so flags survive scene loads.
		get{
			if(instance == null){
				Debug.Log("Starte Flag/Quest System.");

				GameObject c = new GameObject();
				instance = c.AddComponent<FlagHandler>();
				c.name = "FlagHandler";
				DontDestroyOnLoad(c);
			}
			return instance;
		}
	}//instance
	
}//class
