using UnityEngine;

/// <summary>
/// On each spell: hands its hit on anything but the player to BattleHandler, then goes.
/// </summary>
public class Impact : MonoBehaviour {

	/// <summary>
	/// Set by SpellCaster.
	/// </summary>
	public GameObject origin;
	public WeaponType type;

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player"))
			return;

		BattleHandler.Instance.projectileHitNPC(GameObject.FindGameObjectWithTag("Player"), col.gameObject, type);
		Destroy(gameObject);
	}
}
