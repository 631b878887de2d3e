/*
 * Handles a door. checkDoor plays the locked sound for a closed locked door; otherwise it runs
 * openDoor, which plays the parent's open animation and sound, waits doorOpenTime seconds, then
 * shuts the door. doorIsOpen blocks new openings during that time. Activate unlocks the door and
 * turns this object's Light component green.
 */
using UnityEngine;
using System.Collections;

public class DoorManager : MonoBehaviour {

    public bool isLocked = true;
    public float doorOpenTime = 3;
	public AudioClip doorOpenSound;
	public AudioClip doorShutSound;
    public AudioClip doorLockedSound;

    public Light doorLight;
    private bool doorIsOpen = false;

    void Start()
    {
    }

    void Update()
    {
	}

    public void checkDoor()
    {
        if(!doorIsOpen && !isLocked)
		    StartCoroutine("openDoor");
        else if (!doorIsOpen && isLocked)
            audio.PlayOneShot(doorLockedSound);
	}

    IEnumerator openDoor()
    {
        audio.PlayOneShot(doorOpenSound);
		transform.parent.animation.Play("dooropen");
		doorIsOpen = true;
		yield return new WaitForSeconds(doorOpenTime);
        doorIsOpen = false;
        audio.PlayOneShot(doorShutSound);
 	    transform.parent.animation.Play("doorshut");
    }

    private void Activate()
    {
        if (isLocked)
        {
            isLocked = false;
            if (light)
            {
                print("Changing doorlight color");
                light.color = Color.green;
            }
        }
    }
}
