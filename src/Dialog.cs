/*
 * An empty MonoBehaviour whose OnGUI draws nothing.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {

	void OnGUI()
	{
	}
}
