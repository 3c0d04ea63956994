/*
 * Runs the level-complete menu. Awake finds the object tagged "Manager", asks StarsPerLevel to
 * show the stars, and passes every child Text and Image to FadeInOut.CrossFade. Start records the
 * win, advances the saved unlock counter, and rearranges the buttons for the last level or for
 * free mode. Each button handler sets Time.timeScale back to 1, shows an ad, sets a GameManager
 * state and loads a scene. The shared state is the static UserPrefs, and changes are written with
 * UserPrefs.Save.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour {

	GameObject manager;
	public Button btnNext;
	public Button btn_Home;
	public Button btn_retry;
	Image[] Images;
	Text[] Text;
	FadeInOut fadeInOut;
	//menu texts
	public Text TimeText;
	public Text MaxSpeed;
	public Text LevelReward;
	public Text TotalCash;

	private Refrences refObj;
	private PlayerController player;
	private StarsPerLevel stars;
	//stars images
	public Image MiddleStar;
	public Image LeftStar;
	public Image RightStar;

	void Awake(){
		refObj = GameObject.FindWithTag ("Manager").GetComponent<Refrences> ();
		fadeInOut = GameObject.FindWithTag ("Manager").GetComponent<FadeInOut> ();
		stars = GameObject.FindWithTag ("Manager").GetComponent<StarsPerLevel> ();
		stars.ShowStars ();
		
		Images = GetComponentsInChildren <Image> ();
		Text = GetComponentsInChildren<Text> ();
		// Both calls use the arrays gathered just above, so only children that exist at Awake are
		// included.
		fadeInOut.CrossFade (Text, Images, 0, 0);
		fadeInOut.CrossFade (Text, Images, 1, 1);
	}
	
	void Start () {
		
		manager = GameObject.FindWithTag("Manager");
		Variables.isLevelSuccessfull = true;

		player = GameObject.FindWithTag ("Player").GetComponent<PlayerController> ();
		// The counter only moves when the finished level is the newest unlocked one. With
		// currentLevel 4 and element 0 equal to 5, the element becomes 6 and lastUnlockedLevel
		// becomes 6. Replaying level 4 when element 0 is 8 changes nothing. Only element 0 is read
		// and written, whatever the episode.
		if (UserPrefs.unlockLevelsArrays [0] == UserPrefs.currentLevel + 1 && UserPrefs.currentLevel < 17) {
			UserPrefs.unlockLevelsArrays [0] = UserPrefs.unlockLevelsArrays [0] + 1;
			UserPrefs.lastUnlockedLevel=UserPrefs.unlockLevelsArrays[0];
		}
		// Save runs even when nothing was unlocked.
		UserPrefs.Save ();
		// At level 17, Next is hidden and cannot be clicked, and Home and Retry are moved into the
		// freed space.
		if (UserPrefs.currentLevel == 17) {
			btnNext.GetComponent<Image>().enabled = false;
			btnNext.interactable = false;
			btn_Home.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-117, -211);
			btn_retry.GetComponent<RectTransform>().anchoredPosition = new Vector2 (126, -211);
		}
		// A free-mode win clears isFreeModeAllowedToPlay and saves it. Only Home is left, centred
		// at x 5.
		if (Variables.currentModeType == Variables.ModeType.FREEMODE) {
			UserPrefs.isFreeModeAllowedToPlay = false;
			UserPrefs.Save ();
			btnNext.GetComponent<Image>().enabled = false; 
			btnNext.interactable = false;
			btn_retry.GetComponent<Image>().enabled = false; 
			btn_retry.interactable = false;
			btn_Home.GetComponent<RectTransform>().anchoredPosition = new Vector2 (5, -211);
		}
		if(UserPrefs.isSound)
		{
		}
	}
	
	public void onHomeBtnClick(){
		if (UserPrefs.isSound) {
			SingeltonBase<SoundManager>.Instance.UnMuteMusic ();
		}
		// Time.timeScale is global and persists across scene loads, so it is reset before leaving
		// this menu.
		Time.timeScale=1.0f;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MODESELECTIONMENU);
		Application.LoadLevel("MenuScene");
	}
	public void onRetryBtnClick(){
		if (UserPrefs.isSound) {
			SingeltonBase<SoundManager>.Instance.UnMuteMusic ();
		}
		// The Loading overlay is created before the state change and the delayed load start.
		Instantiate (Resources.Load ("uGUIMenus/Loading"));
		
		Time.timeScale = 1.0f;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		refObj.setMissionType ();	
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// Retry waits 1.0 before loading. Next loads with a delay of 0.
		StartCoroutine (MenuManager.Instance.LoadScene (1.0f));
	}
	public void onNextBtnClick(){
		if(UserPrefs.isSound)
		{	
		}

		Time.timeScale=1.0f;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Instantiate (Resources.Load ("uGUIMenus/Loading"));
		NextLevel ();
	}
	public void onCloseBtnClick(){
		if (UserPrefs.isSound) { 
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		Time.timeScale = 1.0f;
	}
	/// <summary>
	/// currentLevel + 1 &gt;= 18 is true from currentLevel 17 upward. In that case, while
	/// currentEpisode is below the length of unlockLevelsArrays, the episode flag is set,
	/// currentLevel is reset to 0 and saved, and gameplay reloads. Otherwise the game returns to
	/// MenuScene. Below 17 the level is advanced, so 5 becomes 6.
	/// </summary>
	private void NextLevel(){
		if (UserPrefs.currentLevel + 1 >= 18) {

			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.currentLevel = 0;
				UserPrefs.Save();
				refObj.setMissionType ();
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
				StartCoroutine (MenuManager.Instance.LoadScene (0f));
			}
			else
			{
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel ("MenuScene");
			}
		}
		else {

			if(UserPrefs.currentLevel<17)
			{
				UserPrefs.currentLevel++;
			}
			refObj.setMissionType ();
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);

			StartCoroutine(MenuManager.Instance.LoadScene(0.0f));
		}
	}
	/// <summary>
	/// Advances the level, capped at 17. It then goes to the vehicle menu when MenuManager reports
	/// one, or otherwise reloads gameplay with no delay.
	/// </summary>
	private void LevelOfNextEp()
	{

		if (UserPrefs.currentLevel < 17) {
			UserPrefs.currentLevel++;
		}
		if(MenuManager.Instance.isVehicleMenuPresent)
		{
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			StartCoroutine(MenuManager.Instance.LoadScene(0f));
			
		}
	}
	private void UnlockNextEpisode()
	{
		// This only runs when currentLevel is 18 or more. currentEpisode must be at least 1
		// because it indexes element currentEpisode - 1. With episode 2, element 1 becomes 6 and
		// element 2 becomes 1.
		if (UserPrefs.currentLevel >= 18) {
			
			Debug.Log("Next Episode Unlocked");
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1 ]= 6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode ]= 1;
				UserPrefs.Save ();
			}
		}	
	}
}
