/*
 * Runs the in-level interface. Each frame it mirrors the stored sound setting. It then watches the
 * shared GamePlayValues flags for pause, completion or failure, freezes time and shows the
 * matching panel once. The button handlers clear those flags, restore time, and then reload the
 * scene or move to another one. Level number, unlocked levels, score and sound setting are kept in
 * PlayerPrefs: they are read at Start and written on completion, restart, next level and sound
 * toggle. Held driving buttons only raise public direction booleans while pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class UINController : MonoBehaviour {
	public bool isMoveRight;
	public bool isMoveLeft;
	public bool isMoveForward;
	public bool isMoveBackward;
	public CarUserControl cu;
	public Sprite[] musicImages;
	public GameObject gamePaused,levelCompleted,levelFailed,gamePlay;
	public Text scoreText,pausedScoreText,failedScoreText,completedScoreText;
	int scoreValue;
	int unLockedLevels;
	int levelNo;
	/// <summary>
	/// Latch that keeps Update from re-running a panel branch every frame; every handler that
	/// leaves a panel clears it.
	/// </summary>
	bool isMessageShown;
	/// <summary>
	/// Index of the next camera preset, cycling 1 to 4.
	/// </summary>
	private int timesClick=1;
	public SmoothFollow sm;
	public GameObject BLL,BLR;
	public bool isSirenPlaying;
	public GameObject sirenLightRed,sirenLightBlue;
	public AudioSource audio1;
	public GameObject soundImg;
	public CarAudio caudio;
	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt yields 0 for a missing key, so a first run starts at level and score
		// 0.
		unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
		levelNo = PlayerPrefs.GetInt("levelNumber"); 
		scoreValue = PlayerPrefs.GetInt("GameScore");
		scoreText.text = scoreValue.ToString ();
		// timeScale carries across scene loads, so a scene reloaded from a frozen panel would
		// otherwise stay frozen.
		Time.timeScale = 1;

	}

	// Update is called once per frame
	void Update () {

		// Only the values 1 and 0 change the image; any other stored value leaves it as it was.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			soundImg.gameObject.SetActive(false);	
		}else if(PlayerPrefs.GetInt ("MusicValue") == 0) {
			soundImg.gameObject.SetActive(true);		
		}
		// The branches are checked in order, so pause wins if several flags are set in the same
		// frame.
		if(GamePlayValues.isGamePaused && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt("GameScore");
			pausedScoreText.text = scoreValue.ToString ();
			gamePlay.SetActive(false);
			gamePaused.SetActive(true);
		}else if(GamePlayValues.islevelCompleted && !isMessageShown) {
			AdNetwork.showAdMobInterstitial();
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt("GameScore");

			// Advances the stored level right away. For example, finishing level 2 stores 3, and
			// unlockedLevels rises to 3 only if it was lower.
			PlayerPrefs.SetInt("levelNumber",levelNo+1);
			if(levelNo+1 > unLockedLevels){
				PlayerPrefs.SetInt("unlockedLevels",levelNo+1);
			}
			completedScoreText.text = scoreValue.ToString ();
			levelCompleted.SetActive(true);
		}else if(GamePlayValues.isLevelFailed && !isMessageShown) {
			AdNetwork.showChartboost();
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt("GameScore");
			failedScoreText.text = scoreValue.ToString ();
			levelFailed.SetActive(true);
		}
		Debug.Log ("MusicValue === "+PlayerPrefs.GetInt("MusicValue"));
	}

	public void OnMenuClick(){
		AdNetwork.showAdMobInterstitial();

		Time.timeScale = 1;
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		Application.LoadLevel("UIMainMenu");
	}
	public void OnRestartClick() {
		isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isGamePaused = false;
		// Writes back the level being played, because completion may already have advanced the
		// stored number.
		PlayerPrefs.SetInt("levelNumber",levelNo);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnResumeClick() {
		
		isMessageShown = false;
		Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		gamePaused.SetActive (false);
		gamePlay.SetActive (true);
	}

	/// <summary>
	/// Each control handler leaves exactly one of the three control flags true.
	/// </summary>
	public void OnButtonControlClick(){
		GamePlayValues.isButtonsControl = true;
		GamePlayValues.isSteeringControl = false;
		GamePlayValues.isAccelerometerControl = false;

	}

	public void OnSteeringControlClick() {
		GamePlayValues.isButtonsControl = false;
		GamePlayValues.isSteeringControl = true;
		GamePlayValues.isAccelerometerControl = false;

	}

	public void OnAccelerometerControlClick() {
		GamePlayValues.isButtonsControl = false;
		GamePlayValues.isSteeringControl = false;
		GamePlayValues.isAccelerometerControl = true;

	}

	public void OnMusicOnClick() {
		GamePlayValues.isMusicOn = !GamePlayValues.isMusicOn;
	}

	public void OnMoreGamesClick(){
		Application.OpenURL ("market://search?q=pub:Sample Games Studio");
	}

	public void OnNextClick(){
	
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		Time.timeScale = 1;
		Debug.Log ("next = timescale 1");
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);

		// Reads the number that completion stored, which is one past the level just played.
		levelNo = PlayerPrefs.GetInt("levelNumber");
		Debug.Log (levelNo+" ===== ");
		// Wraps past the last level: a stored 5 becomes 3, so "Level3" is loaded.
		if(levelNo == 5){
			PlayerPrefs.SetInt("levelNumber",3);
			levelNo = PlayerPrefs.GetInt("levelNumber");
		}
		Application.LoadLevel ("Level"+levelNo);

	}
	public void OnPauseClick(){
		AdNetwork.showChartboost();

		GamePlayValues.isGamePaused = true;
	}

	public void OnCameraClick(){

		// Each click applies one of four fixed distance, height and angle presets to the follow
		// camera. The fourth click returns to the first preset.
		if (timesClick == 1) {
			sm.distance = 4.31f;
			sm.height = 2.68f;
			sm.angle = -58.78f;
			timesClick++;
		}else if (timesClick == 2) {
			sm.distance = 4.31f;
			sm.height = 2.68f;
			sm.angle = 100.04f;
			timesClick++;
		}else if (timesClick == 3) {
			sm.distance = 4.30f;
			sm.height = 2.35f;
			sm.angle = -157.58f;
			timesClick++;
		}else if (timesClick == 4) {
			sm.distance = 7.53f;
			sm.height = 4.09f;
			sm.angle = 0;
			timesClick = 1;
		}
	}

	public void OnSoundClick() {
		Debug.Log ("Sound btn dwn");
		// Flips the stored sound setting between 1 and 0 and shows soundImg only when the new
		// value is 1. Update then keeps the image in step with the stored value.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			Debug.Log("ON");
			soundImg.gameObject.SetActive(false);	
			PlayerPrefs.SetInt("MusicValue",0);
		}else if(PlayerPrefs.GetInt ("MusicValue") == 0) {
			Debug.Log("OFF");
			soundImg.gameObject.SetActive(true);	
			Debug.Log("Music value == 0, then 1");
			PlayerPrefs.SetInt ("MusicValue", 1);	
		}
	}
	public void OnRespawnClick(){
		isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);
		PlayerPrefs.SetInt("levelNumber",levelNo);
		Application.LoadLevel(Application.loadedLevel);
	}
		
	/// <summary>
	/// The brake button sets cu.b while held and clears it on release.
	/// </summary>
	public void OnBrakesDown(){
		Debug.Log ("down");
		cu.b = true;
	}

	public void OnBrakesUp(){
		Debug.Log ("up");
		cu.b = false;
	}

	public void OnRaceClickDown()
	{	
		isMoveForward = true;

	}
	public void OnRaceClickUp()
	{
		isMoveForward = false;
	}

	public void OnReverseClickDown()
	{
		// BLL and BLR are shown only while reverse is held.
		isMoveBackward = true;
		BLL.gameObject.SetActive(true);
		BLR.gameObject.SetActive(true);
	}
	public void OnReverseClickUp()
	{
		isMoveBackward = false;
		BLL.gameObject.SetActive(false);
		BLR.gameObject.SetActive(false);
	}
	public void OnLeftClickDown()
	{
		isMoveLeft = true;
	}
	public void OnLeftClickUp()
	{
		isMoveLeft = false;
	}
	public void OnRightClickDown()
	{
		isMoveRight = true;
	}
	public void OnRightClickUp()
	{
		isMoveRight = false;
	}
	public void OnSirenClick()
	{
		// Toggles the two siren light objects and the audio source together, so isSirenPlaying
		// always matches their state.
		if(!isSirenPlaying)
		{
			sirenLightRed.gameObject.SetActive(true);
			sirenLightBlue.gameObject.SetActive(true);
			audio1.enabled = true;
			isSirenPlaying = true;
		}
		else if(isSirenPlaying)
		{
			sirenLightRed.gameObject.SetActive(false);
			sirenLightBlue.gameObject.SetActive(false);
			audio1.enabled = false;
			isSirenPlaying = false;
		}
	}
		
	
}
