/*
 * Fields describing a weapon; SpellCaster reads its baseType, spellPrefab and chantname when
 * casting.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public WeaponType type;
	public WeaponType baseType;
	public string name = "waffe";
	
	public GameObject playerModel;
	public GameObject iconModel;
	public GameObject spellPrefab;
    public GameObject chanAnimation;
	public int baseDamage = 10;
	
	public float cooldown = 0.7f;
    
	public string chantname = "chant1";
    public AudioClip meleeSfx;
    public AudioClip[] chantSfx;

	public Texture2D[] gestures;
}
