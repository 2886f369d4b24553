/*
 * Runs the in-game overlay. At start it hands its level and dart labels, and itself, to
 * LevelManager and GameManager, shows the level, requests the top banner and turns background
 * full-screen ads off. The home button returns to the menu and requests a full-screen ad; the back
 * key returns without that request.
 */
using UnityEngine;


public class GameplayGUIItemsManager : GUIItemsManager {

	EventManager EM;
	public GUIText guiLevel;
	public GUIText guiDart;

	public GameObject txtTimer;
	public GameObject lblTimer;

	void Start ()
	{
		Init();
		EM = EventManager.Instance;

		GameManager.Instance.gmGame = this;
		LevelManager.Instance.guiLevel = guiLevel;
		GameManager.Instance.guiDart = guiDart;
		guiLevel.guiText.text = LevelManager.Instance.getLevel().ToString();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty,null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{				
			if(item.name == "btnHome")
			{
				LoadMenu(); 
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2", null);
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
}
