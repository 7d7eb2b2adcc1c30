/*
 * Runs the main menu: loads ads on wake, sets time scale back to normal, applies the saved music
 * setting and switches between the game panel and the exit confirmation panel. MusicValue in
 * PlayerPrefs is read in Start, Update and OnSoundClick; 1 hides soundImg and 0 shows it.
 */
using UnityEngine;


    public class UIMainMenu : MonoBehaviour
    {
		public GameObject  exitPanel;
		public GameObject  gamePanel;
		public GameObject  soundImg;
		public bool        isSoundPlaying;
		public AudioSource audio1;

    void Awake()
	{
		      AdNetwork.loadAdNetwork();
			  Debug.Log("LoadAdNetworks called");
	} 
	void Start()
	{
		  // Time scale is set back to 1 so that time-based behaviour in the menu runs at normal
		  // speed.
		  Time.timeScale   = 1;

        // With MusicValue 1 and audio1 not playing, the listener is paused; any other value
        // unpauses all audio.
        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
           
            if (!audio1.isPlaying)
            {
                AudioListener.pause = true;
            }
        }
        else
        {

            AudioListener.pause = false;
        }

    }
        
        void Update()
        {
			// Escape, which is also the Android back button, shows an ad and swaps the game panel
			// for the exit panel once per press.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
                AdNetwork.showChartboost();
               gamePanel.SetActive(false);
				exitPanel.SetActive(true);
			}

        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            soundImg.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("MusicValue") == 0)
        {

            soundImg.gameObject.SetActive(true);
        }
    }

        public void OnPlayClick()
        {
             Application.LoadLevel("UILevelSelection");
        }  
       public void OnSoundClick()
        {
        // Toggles between 1 and 0; a stored value other than these matches neither branch and is
        // left unchanged.
        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            PlayerPrefs.SetInt("MusicValue", 0);

	    soundImg.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("MusicValue") == 0)
        {
            PlayerPrefs.SetInt("MusicValue", 1);
		soundImg.gameObject.SetActive(false);
         }
    }

		public void OnMoreGamesClick()
		{
            Application.OpenURL("market://search?q=pub:Sample Games Studio");
        }
        
		public void OnRemoveAdsClick()
		{
            Application.OpenURL("market://search?q=pub:Sample Games Studio");
        }


        public void OnExitClick()
		{
            AdNetwork.showChartboost();
 
           
                gamePanel.SetActive(false);
                exitPanel.SetActive(true);
           
            
        }

		public void OnNoClick()
		{
			exitPanel.SetActive(false);
			gamePanel.SetActive(true);
		}
        
		public void OnYesClick()
		{
			Application.Quit();
		}

	
    }
