// Stand-ins for the outside scripts the game uses (the engine's standard assets and an AI
// package), with only the members the game's scripts call.
using UnityEngine;

/// <summary>Stand-in for the standard first-person mouse look; FixPlayer switches it on and off.</summary>
public class MouseLook : MonoBehaviour { }

/// <summary>Stand-in for the standard first-person motor; FixPlayer switches it on and off.</summary>
public class CharacterMotor : MonoBehaviour { }

/// <summary>Stand-in for the AI package's controller: Health tells it when the unit died.</summary>
public class FreeAI : MonoBehaviour
{
	public bool IsDead;
}

/// <summary>Stand-in for the standard water's reflection: logs each tile and camera it renders for.</summary>
public class PlanarReflection : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
		Debug.Log("PlanarReflection: " + tr.name + " for " + currentCam.name);
	}
}

/// <summary>Stand-in for the standard water's base: logs each tile and camera it renders for.</summary>
public class WaterBase : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
		Debug.Log("WaterBase: " + tr.name + " for " + currentCam.name);
	}
}
