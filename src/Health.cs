using UnityEngine;

/// <summary>
/// Tracks health for AI units and flags FreeAI as dead once.
/// </summary>
public class Health : MonoBehaviour {

	public float CurrentHealth ;
	public float MaxHealth = 100f;
	
	public bool Invincible;
	public bool Dead ;
	
	// Use this for initialization
	void Start () {
		CurrentHealth = MaxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		if(Invincible){
			// Invincible refills health every frame, overriding any damage.
			CurrentHealth = MaxHealth;
		}else{
		
			if(CurrentHealth <= 0){
				CurrentHealth = 0;
				// Dead is never cleared here, even if health later rises.
				Dead = true;
			}
			
			if(CurrentHealth >= MaxHealth){
				CurrentHealth = MaxHealth;
			}
			
			//Notify AI about death:
			if(Dead){
				FreeAI fai = (FreeAI)GetComponent("FreeAI");
				if(fai){
					// Set only once so the AI's death handling is not repeated.
					if(fai.IsDead == false){
						fai.IsDead = true;
						//enables removal of enemys in arrays of AIController
					}
				}
			}
		}
	}
	
}
