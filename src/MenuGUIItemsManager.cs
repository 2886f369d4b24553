/*
 * Runs the main menu. On start it hides the level-play button, shows either a settings button or
 * the sound toggle that matches the sound state, depending on build type, and requests the top
 * banner ad. Once the screen has settled, buttons start level 1 or a level typed into this
 * object's LevelInput, toggle sound, open the leaderboard, or open settings with "Menu" recorded
 * as the return point. The back key asks the external interface to quit.
 */
using UnityEngine;

public class MenuGUIItemsManager : GUIItemsManager {
	EventManager EM;
	[SerializeField]
	private GameObject butSFX;
	[SerializeField]
	private GameObject butnoSFX;
	[SerializeField]
	private GameObject butSettings;

	[SerializeField]
	private GameObject btnChPlay;
	
	void Start ()
	{
		Init();

		EM = EventManager.Instance;
		btnChPlay.SetActive(false);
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
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "btnPlay")
			{
				// BEGIN is set before the level is chosen, so GameManager has already activated
				// the arena and stopped background music.
				EventManager.Instance.setGameState(GameState.BEGIN);
				
				GameManager.Instance.gotoLevel(1);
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

			else if (item.name == "btnChLevel")
			{
				btnChPlay.SetActive(true);
				// Shows the confirm button and opens the number keyboard through LevelInput.
				gameObject.SendMessage("enableLevelInput", true);						
			}
			else if (item.name == "btnChPlay")
			{
				EventManager.Instance.setGameState(GameState.BEGIN);
				
				// Uses LevelInput.levelno: the parsed number if the keyboard has closed, otherwise
				// the current level stored when input opened.
				GameManager.Instance.gotoLevel(LevelInput.levelno);
				gameObject.SendMessage("enableLevelInput", false);
				btnChPlay.SetActive(false);
			}

			else if(item.name == "btnSettings")
			{
				EventManager.Instance.setGameState(GameState.SETTINGS);
				EventManager.Instance.previousGameState("Menu");
			}
		}
	}
	public override void CustomBackButtonEvent ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
	}
}
