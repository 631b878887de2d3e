/// <summary>
/// Weapon kinds: MAGIC is the category of the spell weapons, whose own type (FIRE, HOLY, EIS) picks
/// the stat that adds to a spell's damage; MELEE is every weapon that is not magic.
/// </summary>
public enum WeaponType {
	MELEE,
	MAGIC,
	FIRE,
	HOLY,
	EIS
}
