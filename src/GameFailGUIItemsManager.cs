/*
 * Runs the level-failed screen. On load it requests a full-screen ad, hides the banner, shows the
 * current level and picks the sound or settings buttons from the build type and sound state, then
 * asks for an app rating. Button presses count only once the screen has settled. They replay the
 * level, toggle sound, pick a level by number through the LevelInput component on this object,
 * send leaderboard, rating or purchase requests, or move to the menu or settings.
 */
using UnityEngine;

public class GameFailGUIItemsManager : GUIItemsManager {
	public GameObject butSFX;
	public GameObject butnoSFX;
	public GameObject butAds;
	public GameObject butSettings;
	public GUIText guiLevel;
	
	public GameObject btnChPlay;
	public GameObject btnChLevel;

	EventManager EM;

	void Awake ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);
	}

	void Start ()
	{
		Init();


		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		LevelManager.Instance.guiLevel = guiLevel;
		guiLevel.guiText.text = LevelManager.Instance.getLevel().ToString();

		// On this build type a settings button replaces the sound toggles. Otherwise exactly one
		// of the two sound buttons is shown, matching the current sound state.
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso) {
			butSFX.SetActive(false);
			butnoSFX.SetActive(false);
			butSettings.SetActive(true);
		} else {
			butSettings.SetActive(false);
			if(SoundManager.Instance.getSoundState() == true)
			{
				butSFX.SetActive(true);
				butnoSFX.SetActive(false);
			}
			else
			{
				butSFX.SetActive(false);
				butnoSFX.SetActive(true);
			}
		}

		btnChPlay.SetActive(false);
		EM = EventManager.Instance;

		// A stored 1 means ad removal was already bought, so the purchase button is hidden.
		if(PlayerPrefs.GetInt("Ads") == 1)
		{
			butAds.SetActive(false);
		}

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

		EM.rateappEvent();

	}

	public override void OnEntryAnimationCompleted()
	{
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{			
			if(item.name == "btnReplay")
			{
				ReplayButtonEvent();
			}
			else if(item.name == "btnSFX")
			{
				butSFX.SetActive(false);
				butnoSFX.SetActive(true);
				GameManager.Instance.setSound(false);
			}
			else if (item.name == "btnNoSFX") 
			{
				butSFX.SetActive(true);
				butnoSFX.SetActive(false);
				GameManager.Instance.setSound(true);
			}

			else if (item.name == "btnChLevel")
			{
				btnChPlay.SetActive(true);
				// SendMessage reaches each component on this object that has the method, here
				// LevelInput, which opens the number keyboard.
				gameObject.SendMessage("enableLevelInput", true);
			}
			else if (item.name == "btnChPlay")
			{
				// LevelInput.levelno is the number read from the keyboard, clamped into range
				// there.
				GameManager.Instance.gotoLevel(LevelInput.levelno);
				gameObject.SendMessage("enableLevelInput", false);
				btnChPlay.SetActive(false);
			}

			else if (item.name == "btnLeader")
			{
				EM.GameCenterevent();
			}
			else if(item.name == "btnRating")
			{
				EM.directrateappEvent();
			}

			else if(item.name == "btnNoAds")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", new ExternalInterfaceHandler.ReceivedCallBack(InAppPurchase));
			}
			else if(item.name == "btnHome")
			{
				LoadMenu();
			}

			else if(item.name == "btnSettings")
			{
				// The state is set before the origin is recorded. OnSettingsBack later reads
				// "Fail" and sets FAIL again, which makes GameManager replay the fail sound,
				// reapply the fail material and reload this screen.
				EventManager.Instance.setGameState(GameState.SETTINGS);
				EventManager.Instance.previousGameState("Fail");
			}
		}
	}
	void OnGUI()
	{
		// As with the buttons, the key counts only once the screen has settled, and only in the
		// frame it goes down, not for as long as it is held.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && Input.GetKeyDown(KeyCode.R)) 
		{
			ReplayButtonEvent();
		}

		
	}

	private void ReplayButtonEvent()
	{
		// Passing false makes GameManager call LevelManager.setLevel(0, true) rather than
		// setLevel(1, true).
		GameManager.Instance.initiateLevelup(false);
		btnChPlay.SetActive(false);
	}

	public override void CustomBackButtonEvent ()
	{
		LoadMenu();
	}

	private void LoadMenu()
	{
		GameManager.Instance.SCM.LoadScreen("GUIMENU_android");
		EventManager.Instance.setGameState(GameState.MENU);
	}

	public void InAppPurchase( eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{

		// Only the exact reply "true" counts as success. The stored flag keeps the ad button
		// hidden on later screens.
		if(receivedStatus == "true")
		{
			butAds.SetActive (false);
			PlayerPrefs.SetInt("Ads", 1);

		}
	}

}
