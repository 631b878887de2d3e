/*
 * Handles casting with a weapon. CastSpell works only in the Normal state, with cooldown run out
 * and no cast pending. It starts createSpell, which plays the weapon's chant animation, waits 0.7
 * seconds, then spawns the spell prefab at originPos and pushes it toward the screen centre.
 * Update counts both cooldowns down by frame time. OnGUI, scaled from 1680x1050, shows the gesture
 * texture while a magic weapon is held and resets it to the first gesture when no spell is active.
 */
using UnityEngine;
using System.Collections;

public class SpellCaster : MonoBehaviour {

	public GameObject originPos;
	public GameObject[] createThis;
	public AudioClip[] chantSfx;
	
	public Texture2D[] gestures;
	public Animation ani;
	public AnimationClip aniC;
	public Texture2D enchantGesture;
	
	public GameObject effect;
	
	
	private float cooldown = 0;
    private float changeCooldown = 0;
	
	private int selected = 0;
	private float rndNr;
	
	private float native_width = 1680;
	private float native_height = 1050;		
	
	/// <summary>
	/// Both flags stay true from the start of createSpell until it ends, so only one cast runs at a
	/// time and OnGUI keeps the gesture shown during it.
	/// </summary>
	private bool castPending = false;
	private bool spellactive = false;
	
	void OnGUI()
	{
		
		if (Player.Instance.currState != Player.State.Normal)
			return;
		
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); 
		
		if(PlayerInventory.Instance.HasWeapon())
			Debug.Log("type:"+PlayerInventory.Instance.GetCurrentWeapon().type+" state Drawing..."+PlayerInventory.Instance.HasWeapon());
		if(Player.Instance.currState == Player.State.Normal && !spellactive && PlayerInventory.Instance.HasWeapon() && PlayerInventory.Instance.GetCurrentWeapon().baseType == WeaponType.MAGIC)
			enchantGesture = gestures[0];
		
		if(enchantGesture && PlayerInventory.Instance.HasWeapon() && PlayerInventory.Instance.GetCurrentWeapon().baseType == WeaponType.MAGIC)
			GUI.DrawTexture(new Rect(1000,550,500,500),enchantGesture);
		
	}
	
	
	
	// Use this for initialization
	void Start () {
		selected = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(cooldown>0)
			cooldown-=Time.deltaTime;
        if(changeCooldown>0)
			changeCooldown-=Time.deltaTime;
	}
	
	public void CastSpell(Weapon w)
	{
        if (Player.Instance.currState == Player.State.Normal && cooldown <= 0 && !castPending ) 
		{

            Vector3 screenPoint = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay (screenPoint);

                castPending=true;
                StartCoroutine(createSpell(w,ray));
		
        }
		
	}
	
	public void showGesture(int gestureNr)
	{
		enchantGesture = gestures[gestureNr];
		// A chant sound plays only for indices 1 to chantSfx.Length-1; gesture 0 is shown
		// silently.
		if(gestureNr>0 && gestureNr < chantSfx.Length)
			AudioSource.PlayClipAtPoint(chantSfx[gestureNr], originPos.transform.position);
	}
	
	public void soundChant(int chantNr)
	{
		enchantGesture = gestures[chantNr];
	}
	
	IEnumerator createSpell(Weapon spell, Ray ray)
	{
		spellactive = true;
		cooldown = 0.7f;
		Debug.Log("Chantname:"+spell.chantname);
        ani.Play(spell.chantname);
		yield return new WaitForSeconds(cooldown);

		Vector3 screenPoint = new Vector3(Screen.width/2f, Screen.height/2f, 0);
		// The aim is taken after the wait and through the screen centre, so turning the camera
		// during the chant changes the direction.
		ray = Camera.main.ScreenPointToRay (screenPoint);
		
		effect = (GameObject)Instantiate(spell.spellPrefab, originPos.transform.position, originPos.transform.rotation);
		Impact i = effect.GetComponent<Impact>();
		i.origin = originPos;
		// Translate works in the effect's local space: 1.3 down and 1.5 forward. Explosion,
		// missile and breath are then raised 1.5 (net +0.2) and shields 0.5 (net -0.8).
		effect.transform.Translate(new Vector3(0,-1.3f,1.5f));
        // The spell prefab needs a Rigidbody for this force of 999 along the ray.
        effect.rigidbody.AddForce(ray.direction * 999);
	
		if(effect.tag=="explosion" || effect.tag=="missile" || effect.tag=="breath")
			effect.transform.Translate(new Vector3(0,1.5f,0));
		if(effect.tag=="shield")
			effect.transform.Translate(new Vector3(0,.5f,0));

		// Update has run cooldown down during the wait, so resetting it gives another 0.7 seconds,
		// about 1.4 seconds from cast to cast.
		cooldown = 0.7f;
		castPending = false;
		spellactive = false;
	}
}
