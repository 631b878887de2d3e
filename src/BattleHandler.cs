/*
 * Turns projectile and melee hits into damage on the victim's Stats. For each hit it spawns a
 * blood effect at the victim and destroys the victim once its Stats report death. The first access
 * to Instance creates a persistent instance, unless a scene copy has already set itself in Start.
 * Both hit methods compute a damage number, then run handleGore before handleEffects, which
 * applies the damage and grants experience on a kill.
 */
using UnityEngine;

/// <summary>
/// Aufgabe:
/// Alle groben Ereignisse eines Kampfes berechnen/managen
/// (Schaden anlegen, an anderen Script-Systemen konsequenzen anstoßen)
/// 
/// - Treffer (Gore)
/// </summary>
public class BattleHandler : MonoBehaviour 
{
	public AudioClip[] splatterSfx;
	
	private static BattleHandler instance = null;

	public static BattleHandler Instance{
		get{
			if(instance == null){
				Debug.Log("Starte Kampf System.");
				GameObject go = new GameObject();
				instance = go.AddComponent<BattleHandler>();
				go.name = "Battlehandler";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	void Start () 
	{
		// A BattleHandler placed in a scene takes over the shared reference here, replacing any
		// instance the getter created earlier.
		instance = this;
	}

	public void projectileHitNPC(GameObject attacker,GameObject victim,WeaponType weaponType){

		Debug.Log("BattleHandler: projectileHitNPC -> > >");

		//Collect all important Stat Scripts

		Stats victimStats = (Stats)victim.GetComponent("Stats");
		Stats attackerStats = (Stats)attacker.GetComponent("Stats");

		if(victim == null)Debug.Log("Victim is null");
		if(attacker == null)Debug.Log("attacker is null");

		//Berechne von Stats abhängigen Schaden
		
		int finalDamage =  10;
		// Integer division by 7 drops the remainder: FIRE with fire 20 adds 2, and with the fire
		// bonus below the hit does 10 + 2 + 20 = 32. Weapon types without a case add nothing here.
		switch(weaponType){
			case WeaponType.FIRE:
				finalDamage+= attackerStats.fire / 7;
				break;
			case WeaponType.HOLY:
				finalDamage+= attackerStats.earth / 7;
				break;
			case WeaponType.EIS:
				finalDamage+= attackerStats.wind / 7;
				break;
			
		}
		
		// This full fire value is added whatever the weapon type, on top of the switch result.
		finalDamage += attackerStats.fire;
		
		handleGore(victim);
		handleEffects(attackerStats,victimStats,finalDamage);

#region after battle msgs and destroys
		if(victimStats != null && victimStats.IsDead()){
			DestroyObject(victim);
		}
#endregion
	}

	public void meleeHitNPC(GameObject attacker,GameObject victim,Weapon weapon){
		
		Debug.Log("BattleHandler: meleeHitNPC -> > >");


		
		Stats victimStats = (Stats)victim.GetComponent("Stats");
		Stats attackerStats = (Stats)attacker.GetComponent("Stats");
		
		if(victim == null)Debug.Log("Victim is null");
		if(attacker == null)Debug.Log("attacker is null");
		
		//Berechne von Stats abhängigen Schaden
		
		int finalDamage =  weapon.baseDamage;
		
		// The division truncates: baseDamage 15 and constitution 25 give 15 + 2 = 17.
		finalDamage+= attackerStats.constitution / 10;
		
		Debug.Log("Doing+"+finalDamage +" damage...");
		
		handleGore(victim);
		// Integer Random.Range excludes its upper bound, so the index stays inside splatterSfx,
		// which needs at least one clip.
		attacker.audio.PlayOneShot(splatterSfx[Random.Range(0,splatterSfx.Length)]);
		handleEffects(attackerStats,victimStats,finalDamage);
		
#region Destroys
		if(victimStats != null && victimStats.IsDead()){
			DestroyObject(victim);
		}
#endregion
	}
	
	/// <summary>
	/// Erzeugt ein Blut Objekt auf dem Kampfopfer.
	/// </summary>
	/// <param name="victim">VICTIM.</param>
	public void handleGore(GameObject victim){
		Instantiate(Resources.Load("LargeBloodEffect"),victim.transform.position,victim.transform.rotation);
	}
	
	public void handleEffects(Stats attackerStats,Stats victimStats,int damage){
		//Bombe hat evtl NULL Stats!!
		if(victimStats == null){
			// A victim without Stats gets only the blood effect, takes no damage and grants no
			// experience.
			return;
		}
		
		victimStats.ApplyDamage(damage);
		
		Debug.Log("Victim now has >"+victimStats.health);
		
		// The kill check reads health after this hit, so the experience goes to the attacker who
		// lands the finishing blow.
		if(victimStats.health <= 0){
			Debug.Log("Victim died.");
			
			attackerStats.AddExperience(victimStats.deathExp);
		}
		
	}
}
