using UnityEngine;

/// <summary>
/// Health, mana and attributes of the player and of whatever can be hit.
/// </summary>
public class Stats : MonoBehaviour {

	public float health = 100;
	public float maxHealth = 100;
	public float mana = 100;
	public float maxMana = 100;

	public int fire;
	public int earth;
	public int wind;
	public int constitution;

	/// <summary>
	/// Experience the attacker gets for the kill.
	/// </summary>
	public int deathExp;

	/// <summary>
	/// Experience not yet spent on stats.
	/// </summary>
	public int openStatPoints;

	public void ApplyDamage(int damage){
		health -= damage;
	}

	public bool IsDead(){
		return health <= 0;
	}

	public void AddExperience(int exp){
		openStatPoints += exp;
	}
}
