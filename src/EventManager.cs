/*
 * Holds the current GameState in one shared component and passes button actions on to the external
 * interface. Every state change goes through setGameState, which makes GameManager react to the
 * new state at once. The settings screen stores where it was opened from as a string, and
 * OnSettingsBack turns that string back into a state.
 */
using UnityEngine;

public enum GameState { PAUSED, MENU, GAME, WIN, FAIL, RANDOMIZE, BEGIN, SETTINGS };
public enum GUISCREEN { GUIMENU, GUIGAME, GUIWIN, GUIFAIL, GUISETTINGS};

public class EventManager : MonoBehaviour {

	public GUISCREEN guiState = GUISCREEN.GUIMENU;

	private EventManager() {}

	private static EventManager instance = null;
	
	public GameState gamestate { get; private set; }	// Only the Event Manager may change the state

	/// <summary>
	/// Looks for an existing EventManager in the scene first. Only when none is found does it
	/// create a "_eventmanager" object that is kept across scene loads.
	/// </summary>
	public static EventManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(EventManager)) as EventManager;
				
				if(instance == null)
				{
					GameObject eventobj = new GameObject("_eventmanager");
					DontDestroyOnLoad(eventobj);
					
					instance = eventobj.AddComponent(typeof(EventManager)) as EventManager;
				}
			}
			
			return instance;
		}
	}

	public void Awake()
	{
	}

	/// <summary>
	/// The state is stored before GameManager.HandleOnStateChange reads it, so the handler always
	/// sees the new value.
	/// </summary>
	public void setGameState(GameState argGameState)
	{
		gamestate = argGameState;
		GameManager.Instance.HandleOnStateChange();
	}
	[SerializeField]
	private string str;
	public void previousGameState(string previousGameState)
	{
		str = previousGameState;
	}
	/// <summary>
	/// Any other value, including one that was never set, leaves the state unchanged.
	/// </summary>
	public void OnSettingsBack()
	{

		if(str == "Menu")
						setGameState (GameState.MENU);
		else if(str == "Fail")
				setGameState (GameState.FAIL);
		else if(str == "Win")
				setGameState (GameState.WIN);
	}
	public void GameCenterevent()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
		
	}
	
	public void rateappEvent()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
	}
	public void directrateappEvent()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.DirectRateApplication, string.Empty, null);
	}
	
	public void removeAdsevent()
	{
	}
	
	public void shareevent()
	{
		// Sends the stored high level as text, or "0" if the key was never saved.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShareScore, string.Empty + PlayerPrefs.GetInt("HighLevel"), null);
	}
}
