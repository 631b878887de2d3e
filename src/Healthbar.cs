using UnityEngine;

public class Healthbar : MonoBehaviour {

	public Texture2D healthBar;
	public Texture2D healthBar_health;
	public Texture2D healthBar_mana;

	public Stats stats;

	private float native_width= 1680;
	private float native_height= 1050;

	// Use this for initialization
	void Start () {
		stats = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
	}

	// x basiertes aktuelles Maaß
	// max Wert ______________ 100%
	// aktueller Wert*x = ____ 
	void OnGUI() {
		
		//Set Aspect dynamic
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		//Apply Transformations. (1 world unit , 1:1,1  scaling)
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 
		
		// Bar width is 337 at full value. Example: 50 of 100 health gives 168.5.
		float fNewHealth = 337 * stats.health / stats.maxHealth;
		float fNewMana = 337 * stats.mana / stats.maxMana;

		GUI.DrawTexture (new Rect (626f, 16f, 337f, 50f), healthBar);
		GUI.DrawTexture (new Rect (626f, 16f, fNewHealth, 50f), healthBar_health);
		// Mana is drawn over health at the same position, so the longer bar shows only where it
		// extends past the other.
		GUI.DrawTexture (new Rect (626f, 16f, fNewMana, 50f), healthBar_mana);
		
	}
}
