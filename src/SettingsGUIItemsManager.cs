/*
 * Runs the settings screen. It hides the banner, shows the sound toggle that matches the current
 * state, and keeps the microphone opt-out buttons in step with the external interface. Pressing a
 * mic button sends the new status and refreshes on reply, and a timer also refreshes every half
 * second. Back, by button or key, returns through EventManager.OnSettingsBack to the state
 * recorded when settings opened; home goes to the menu.
 */
using UnityEngine;

public class SettingsGUIItemsManager : GUIItemsManager {
	public GameObject _SoundOn;
	public GameObject _SoundOff;
	public GameObject _OptOutOn;
	public GameObject _OptOutOff;


	void Start ()
	{
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		if(SoundManager.Instance.getSoundState() == true)
		{
			_SoundOn.SetActive(true);
			_SoundOff.SetActive(false);
		}
		else
		{
			_SoundOn.SetActive(false);
			_SoundOff.SetActive(true);
		}
		// Runs once now and every 0.5 seconds after, so the buttons follow IsMicOn even when it
		// changes without a callback.
		InvokeRepeating("SetMicButtonStatus", 0.0f, 0.5f);
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "OptOutOn")
			{
				// OptOutOn sends "1" and OptOutOff sends "0". The reply only triggers a refresh
				// from IsMicOn; its content is ignored.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "1", new ExternalInterfaceHandler.ReceivedCallBack(MicCallback));
			}
			else if(item.name == "OptOutOff")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "0", new ExternalInterfaceHandler.ReceivedCallBack(MicCallback));
			}
			else if(item.name == "PrivacyPolicy")
			{
				Application.OpenURL("https://www.studio.example/privacy-policy/");
			}
			else if(item.name == "SoundOn")
			{
				_SoundOn.SetActive(false);
				_SoundOff.SetActive(true);
				GameManager.Instance.setSound(false);
			}
			else if (item.name == "SoundOff") 
			{
				_SoundOn.SetActive(true);
				_SoundOff.SetActive(false);
				GameManager.Instance.setSound(true);
			}
			else if (item.name == "btnHome") 
			{
				LoadMenu();
			}

			else if(item.name == "btnBack")
			{
				EventManager.Instance.OnSettingsBack();
			}
		}
	}

	public override void CustomBackButtonEvent ()
	{
		EventManager.Instance.OnSettingsBack();
	}

	private void LoadMenu()
	{
		GameManager.Instance.SCM.LoadScreen("GUIMENU_android");
		EventManager.Instance.setGameState(GameState.MENU);
	}

	void MicCallback(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		SetMicButtonStatus ();
	}

	void SetMicButtonStatus()
	{
		bool ismicon = ExternalInterfaceHandler.Instance.IsMicOn;
		Debug.Log (ismicon);
		// With the mic on, the OptOutOff button is shown, and with it off, OptOutOn. Exactly one
		// of the pair is visible.
		if (ismicon == true)
		{
			_OptOutOff.gameObject.SetActive (true);
			_OptOutOn.gameObject.SetActive (false);
		} 
		else {
			_OptOutOn.gameObject.SetActive (true);
			_OptOutOff.gameObject.SetActive (false);
		}
	}
}
