/*
 * Each frame, pauses or resumes all game audio through the global AudioListener from the stored
 * MusicValue preference, and logs that value.
 */
using UnityEngine;

public class AudioListnerController : MonoBehaviour {
    private int i;
    private bool on = true;

    // Use this for initialization
    void Awake () {
        
        
    }

    void Start()
    {
        
    }
	
    // Update is called once per frame
    void Update() {

           
       // Only exactly 1 unpauses; a missing key reads as 0 and pauses.
       if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            AudioListener.pause = false;

        }

        else
        {
            AudioListener.pause = true;

        }
        Debug.Log("Music value = " + PlayerPrefs.GetInt("MusicValue"));
    }
}
