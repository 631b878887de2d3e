/*
 * Lazily creates a music player that survives scene loads; the first read of Instance builds a
 * GameObject that carries this component and an AudioSource. SetAudioTracks replaces the playlist
 * and starts its first clip. A repeating timer started in Start checks every changeTime seconds
 * and, once the source has gone quiet, moves to the next track and wraps to 0. PlayEffect layers a
 * clip over the current one, while PlayOneTime replaces it.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour {

    private static AudioHandler instance = null;

    public static AudioHandler Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("Starte Audio System.");
                GameObject go = new GameObject();

                instance = go.AddComponent<AudioHandler>();
                // Every method reads audioSource, and this is the only place it is set, so a
                // handler gets its source by being created through Instance.
                instance.audioSource = go.AddComponent<AudioSource>();
                go.name = "AudioHandler";
                //Don't destroy while loading new Scenes
                DontDestroyOnLoad(go);
            }

            return instance;
        }
    }

    private AudioSource audioSource;
    private AudioClip[] audioTracks;

    /// <summary>
    /// InvokeRepeating reads this once in Start, so a later change does not reschedule the timer.
    /// </summary>
    public float changeTime = 30f; //30 seconds
    private int currentTrack = 0;

	public void SetVolume(float vol)
	{
		audioSource.volume = vol;
	}
    public void KillAudio()
	{
		audioSource.Stop();
	}
	public void PlayAudio()
    {
        Debug.Log("AudioSource:" + audioSource);
        if (audioSource != null && audioSource.isPlaying)
			KillAudio();

        audioSource.clip = audioTracks[currentTrack];
        audioSource.Play();
    }
	
    public void PlayEffect(AudioClip sfx)
	{
        audioSource.PlayOneShot(sfx);
	}
	
	/// <summary>
	/// currentTrack is left as it is, so when this clip ends ChangeTrack goes on with the playlist
	/// track after currentTrack.
	/// </summary>
	public void PlayOneTime(AudioClip audioTrack)
	{
		audioSource.Stop();
        audioSource.clip = audioTrack;
		audioSource.Play();
	}
	
	public void SetAudioTracks(AudioClip[] tracks)
	{
		this.audioTracks = tracks;
		currentTrack = 0;
        PlayAudio();
	}

    void Start()
    {
        // Perform an action every x seconds after x seconds into the game
        InvokeRepeating("ChangeTrack", 5, changeTime);
    }

    void ChangeTrack()
    {
        Debug.Log("Attempting to change Track. Currently running:" + audioSource.isPlaying + " Tracks in queue:" + audioTracks.Length);
        // A clip that is still playing is never cut; with 3 tracks and currentTrack 2, the index
        // becomes 3 and wraps to 0.
        if (!audioSource.isPlaying && audioTracks.Length>0)
        {
            Debug.Log("Changing Track...");
            currentTrack++;
            if (currentTrack >= audioTracks.Length)
                currentTrack = 0;

            PlayAudio();
        }

    }
}
