using UnityEngine;

public class Teleporter : MonoBehaviour {

	public bool listTeleporter = true;
	
	public Vector3 pos;
	public Vector3 dest;
	public string name;
	public AudioClip sfx;
	
	public bool directTarget = false;
	public bool hasDirectTarget = false;
	
	/// <summary>
	/// Only colliders tagged Player open the teleport menu; this teleporter is handed over so the
	/// menu can read its fields.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(!col.gameObject.tag.Equals("Player"))
			return;
		//Show Menu.. should bring better teleport experience
		TeleporterHandler.Instance.ShowTeleportMenu(this);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
