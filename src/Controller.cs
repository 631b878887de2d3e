using UnityEngine;
/*
 * Handles the main game control
 */
public class Controller : MonoBehaviour {

	float cooldown;
	float changeCooldown;
	
	int selected;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down the weapon switch delay every frame, even while attacking.
		if(changeCooldown > 0) changeCooldown -= Time.deltaTime;
		if(cooldown > 0) cooldown -= Time.deltaTime;

		if(Input.GetMouseButton(0) && cooldown <= 0){
			
			Player.Instance.UseCurrItem();

			// Holding the button uses the held weapon once per its cooldown.
			if(Player.Instance.inventory.HasWeapon())
				cooldown = Player.Instance.inventory.GetCurrentWeapon().cooldown;
			
		}else{
			
			if(Input.GetAxis("Mouse ScrollWheel") > 0){
				if(changeCooldown <= 0){

					Player.Instance.inventory.NextItem(true);

					// A 0.1 second delay limits switching to one item per scroll tick burst.
					changeCooldown = 0.1f;
				}
			}
			
			if(Input.GetAxis("Mouse ScrollWheel") < 0){
				if(changeCooldown <= 0){
					
					Player.Instance.inventory.NextItem(false);
					
					changeCooldown = 0.1f;
				}
			}
		}
	}//update
}
