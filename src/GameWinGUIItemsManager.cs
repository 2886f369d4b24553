/*
 * Runs the level-won screen in the same way as the fail screen. On load it requests a full-screen
 * ad, hides the banner, shows the level, chooses between sound toggles and a settings button by
 * build type, and asks for an app rating. Once the screen has settled, buttons advance to the next
 * level, toggle sound, share the high level, send leaderboard, rating or ad-removal purchase
 * requests, or move to the menu or settings.
 */
using UnityEngine;

public class GameWinGUIItemsManager : GUIItemsManager {
	public GameObject butSFX;
	public GameObject butnoSFX;
	public GameObject butAds;
	public GameObject butSettings;
	public GUIText guiLevel;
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

		// This build type shows a settings button instead of the sound toggles. Otherwise the
		// toggle shown follows the current sound state.
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso) {
						butSFX.SetActive(false);
						butnoSFX.SetActive(false);
						butSettings.SetActive(true);
				} else {
						butSettings.SetActive(false);

		
						if (SoundManager.Instance.getSoundState () == true) {
								butSFX.SetActive (true);
								butnoSFX.SetActive (false);
						} else {
								butSFX.SetActive (false);
								butnoSFX.SetActive (true);
						}
				}
		EM = EventManager.Instance;
		
		// A stored 1 means ad removal was bought earlier.
		if(PlayerPrefs.GetInt("Ads") == 1)
		{
			butAds.SetActive(false);
		}
		EM.rateappEvent();
		
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

	}

	public override void OnEntryAnimationCompleted()
	{
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{			
			if(item.name == "btnPlay")
			{
				PlayButtonEvent();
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

			else if (item.name == "btnLeader")
			{
				EM.GameCenterevent();
			}
			else if(item.name == "btnShare")
			{
				EM.shareevent();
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
				// Recording "Win" makes the settings Back button return to the WIN state, which
				// reloads this screen through GameManager.
				EventManager.Instance.setGameState(GameState.SETTINGS);
				EventManager.Instance.previousGameState("Win");
			}

		}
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
		
		// Only the exact reply "true" hides the button and stores the purchase.
		if(receivedStatus == "true")
		{
			butAds.SetActive (false);
			PlayerPrefs.SetInt("Ads", 1);

		}
	}
	private void PlayButtonEvent()
	{
		// Passing true makes GameManager call LevelManager.setLevel(1, true).
		GameManager.Instance.initiateLevelup(true);
	}

}
