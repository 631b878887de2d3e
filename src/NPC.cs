using UnityEngine;

/// <summary>
/// Talk trigger of an NPC, a child of its model: starts the dialog when the player walks in.
/// </summary>
public class NPC : MonoBehaviour {

	/// <summary>
	/// Title of the dialog window.
	/// </summary>
	public string name;

	/// <summary>
	/// Script name under Resources/Converse.
	/// </summary>
	public string converseScript;

	/// <summary>
	/// Cleared by the script line "CMD POX OFF".
	/// </summary>
	public bool autoDialog = true;

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player") && autoDialog)
			DialogHandler.Instance.ActivateDialog(gameObject);
	}
}
