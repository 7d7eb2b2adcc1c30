/*
 * Drives the level selection screen: reads the unlocked count from PlayerPrefs, hides the lock
 * icon on unlocked entries, tracks which level button is highlighted and loads the chosen level
 * scene. OnLevelClick stores the choice in PlayerPrefs and OnNextClick reads it back, so a level
 * must be clicked before Next does anything.
 */
using UnityEngine;
using UnityEngine.UI;


   public class UILevelSelection : MonoBehaviour
   {
       public GameObject    levelsSelection;
	   public int           totalLevels;
	   public bool          isLevelClicked;
	   public GameObject    loadingScreen;

	   private int          unLockedLevels;
	   private int          levelNo;
	   private int          oldLevel=-1;



	   void Start()
	   {
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");                              // for locking and unlocking level
        // GetInt returns 0 when the key is missing, so on a first run 1 is stored, leaving level
        // one as the only unlocked level.
        if(unLockedLevels==0)
           {
			PlayerPrefs.SetInt("unlockedLevels",1);
            }
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");

			// Children are in level order from index 0; starting at 1 hides the locks for levels 2
			// to unLockedLevels, e.g. with 3 unlocked, children 1 and 2.
			for(int i=1;i<unLockedLevels;++i)
			{
			levelsSelection.transform.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
			}
		AdNetwork.showAdMobInterstitial();



    }
       
	   void Update()
	   {
		   Debug.Log("oldLevel = "+oldLevel);
		   Debug.Log("levelNo = "+levelNo);
	   }
        //*   level Selection panel
	   public void OnLevelClick(int levelNo )
	   {
		   levelsSelection.transform.GetChild(levelNo-1).FindChild("Selected").gameObject.SetActive(true);
           //*for detecting old level
		   if(oldLevel == -1 || oldLevel != levelNo)
		   {
			   if(oldLevel >-1)
			   levelsSelection.transform.GetChild(oldLevel-1).FindChild("Selected").gameObject.SetActive(false);
		   oldLevel = levelNo;
		   }
		
			// A locked level still shows the highlight but is not stored, so Next stays inactive.
			if(levelNo <= unLockedLevels)
			{  
				isLevelClicked = true;
			   PlayerPrefs.SetInt("levelNumber",levelNo);
			}
       }

       public void OnNextClick()
	   {
		   if(isLevelClicked == true)
		   {
			   GamePlayValues.isGamePaused  = false;
               GamePlayValues.islevelCompleted = false;
               GamePlayValues.isLevelFailed = false;
			   isLevelClicked = false;
		   loadingScreen.SetActive(true);
		   levelNo = PlayerPrefs.GetInt("levelNumber");
		   // Scene names are Level plus the number, e.g. level 4 loads Level4.
		   Application.LoadLevel("Level"+levelNo);
		   Debug.Log("levelNo = "+levelNo);
		   }
                                       
       }

       public void OnBackClick()
	   {
		   Application.LoadLevel("UIMainMenu");
       }


	public void OnImageClicked(int iconNo)
	{
		if(iconNo==1)
		{
			Application.OpenURL("market://details?id=com.example.city.horse.carriage.transport.Driver.sim");
		}
		else if(iconNo==2)
		{
			Application.OpenURL("market://details?id=com.example.city.police.horse.vs.bank.robbers");
		}
		else if(iconNo==3)
		{
			Application.OpenURL("market://details?id=com.example.angry.bull.city.attack.simulator3d");
		}
		else if(iconNo==4)
		{
			Application.OpenURL("market://details?id=com.example.city.helicopter.ambulance.sim3d");
		}
		else if(iconNo==5)
		{
			Application.OpenURL("market://details?id=com.example.virtual.horse.racing.champion");
		}
	}      



}
