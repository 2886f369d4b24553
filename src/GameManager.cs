/*
 * Central game controller. It caches the other managers and reacts to each state change set
 * through EventManager by swapping screens, globe materials, sounds and the arena. It sets up each
 * level by copying LevelManager's parameters into SwordManager and into the rotating DISK and
 * Dummy objects. A level starts PAUSED while spokes are placed; spokeFixed counts them down and
 * switches to GAME, and doLevelupOrDart counts down fires and can end in WIN. In GAME an optional
 * countdown in Update sets FAIL when it runs out.
 */
using UnityEngine;
using System.Collections;

public enum enSFX{ SPARK, SAND, RED, PLACE, MENU, GREEN, BACK, SWORD}

public class GameManager : MonoBehaviour {	

	private static GameManager instance;
	[HideInInspector]
	public EventManager GM;
	LevelManager LM;
	SwordManager PM;
	SoundManager AM;	
	public ScreenManager SCM;

	[SerializeField]
	private GameObject Arena;
	public GameObject Dummy;
	public GameObject DISK;
	public GameObject GLOBE;
	public GameObject prick;
	public GameObject spark;

	[HideInInspector]
	public RNG Random;

	[HideInInspector]
	public GameplayGUIItemsManager gmGame;
	public TextMesh meshTimer;

	[HideInInspector]
	public GUIText guiDart;

	[SerializeField]
	private Material winGlobe;
	[SerializeField]
	private Material failGlobe;
	[SerializeField]
	private Material gameGlobe;

	private int iFires = 0;

	public int isNoAds;

	[SerializeField]
	private GlobeHandler diskRotation;
	
	/// <summary>
	/// Uses the same lookup-or-create scheme as EventManager.Instance, on a "GameManager" object
	/// kept across scene loads.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;
				
				if(instance == null)
				{
					GameObject managerobj = new GameObject("GameManager");
					DontDestroyOnLoad(managerobj);
					
					instance = managerobj.AddComponent(typeof(GameManager)) as GameManager;
				}
			}
			
			return instance;
		}
	}
	
	void Awake ()
	{
		Random = new RNG();
		
		// The managers are cached here so that Start and later handlers can use them. SwordManager
		// also receives the DISK object it works on.
		GM = EventManager.Instance;
		LM = LevelManager.Instance;
		PM = SwordManager.Instance;
		AM = SoundManager.Instance;
		PM.DISK = DISK;

		lbEnableTimer = false;
		lfTimer = 0.0f;

		isNoAds = PlayerPrefs.GetInt("Ads");

	}

	void Start ()
	{
		GM.setGameState(GameState.MENU);    // This sets the state of the game in the event manager. So that every listener will have the updated state informatio
	}

	/// <summary>
	/// Will Handle the Game Level and Game state behaviour here.
	/// </summary>
	private bool lbEnableTimer;
	private float lfTimer;
	private int tmpTimer;
	void Update ()
	{
		//(current state == In game)?
		if(GM.gamestate == GameState.GAME && lbEnableTimer == true)
		{
			lfTimer -= Time.deltaTime;
			// The label shows hundredths of a second as a whole number: 1.234 seconds left
			// displays 123. Once it reaches 0 the state becomes FAIL, so this branch stops
			// running.
			tmpTimer = (int)(lfTimer * 100.0f);

			if(tmpTimer <= 0)
			{
				meshTimer.text = "0";
				GM.setGameState(GameState.FAIL);
			}
			else
			{
				meshTimer.text = tmpTimer.ToString();
			}
		}
	}

	public IEnumerator loadGame()
	{
		yield return new WaitForSeconds(0.5f);
		
		LM.reset ();
	}

	

	/// <summary>
	/// Runs synchronously from EventManager.setGameState on every change. PAUSED has no case and
	/// changes nothing here.
	/// </summary>
	public void HandleOnStateChange()
	{
		switch (GM.gamestate)    // seeing the current (after change) state of game throug the game-state.
		{
		case GameState.MENU:
			SCM.LoadScreen ("GUIMENU_android");
			Arena.SetActive(false);// Invalidate Game Canvas
			PM.reset();
			AM.setBGM(true);
			break;
		case GameState.BEGIN:
			Arena.SetActive(true);
			AM.setBGM(false);
			
			break;
		case GameState.WIN:
			playSFX(enSFX.GREEN);
			GLOBE.renderer.material = winGlobe;
			DISK.SendMessage("enableRenderer", true);
			SCM.LoadScreen ("GUIWIN_android");
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, LM.getLevel() + string.Empty, null);
			break;
		case GameState.FAIL:
			playSFX(enSFX.RED);
			GLOBE.renderer.material = failGlobe;
			SCM.LoadScreen ("GUIFAIL_android");
			break;
		case GameState.GAME:
			break;
		case GameState.SETTINGS:
			SCM.LoadScreen ("GUISETTINGS_android");
			break;
		}
	}
	/// <summary>
	/// Restarts the current level. Can Also Level up the Level..!
	/// </summary>
	public void HandleOnLevelChange()
	{
		PM.reset();      // reset all the spokes and other graphic ref'es to inactive state

		Random.seed(LM.getLevel());
		setFires(0, false);

		DISK.SendMessage("enableRenderer", true);

		// On level 1 the fire counter is also cleared.
		if(LM.getLevel() == 1)
		{
			DISK.SendMessage("resetParams");
			iFires = 0;
		}

		// Handle --> Load Arena pressed ....!
		SCM.LoadScreen ("GUIGAME_android");
		GLOBE.renderer.material = gameGlobe;
		PM.mirrorMode = LM.parameters.Mirrormode;
		PM.paramA = LM.parameters.a;
		PM.paramB = LM.parameters.b;

		// copyRotationParams runs first, so the reset speed is the new level's.
		DISK.SendMessage("copyRotationParams", LM.getRotationParams());
		DISK.SendMessage("resetParams");


		Dummy.SendMessage("copyRotationParams", LM.getRotationParams());
		Dummy.SendMessage("resetParams");

		// TimeToFinish seeds the countdown that Update reads. With Timermode off the label is
		// blanked and Update leaves it alone.
		lfTimer = LM.parameters.TimeToFinish;
		lbEnableTimer = LM.parameters.Timermode;
		if(lbEnableTimer == false)
			meshTimer.text = string.Empty;

		// While placing spoke, set game state as PAUSED.
		GM.setGameState(GameState.PAUSED);

		// Fix Spokes
		PM.placeSpokes();
		
		
		// With no spokes to place, play starts at once. Otherwise the state stays PAUSED until
		// spokeFixed has counted every spoke down to 0. With AutoFiremode on, no sword is placed
		// here.
		if(PM.spokecount <= 0)
		{	
			if(LM.parameters.AutoFiremode == false)
				PM.placePrick();   // place the first sword on disk
			GM.setGameState(GameState.GAME);
		}
	}

	public void doLevelupOrDart()
	{
		StartCoroutine(WinOrNextsword());
	}
	IEnumerator WinOrNextsword()
	{
		// After a 0.02 second wait, each call takes one from paramFire. Only when it reaches
		// exactly 0 is the outcome chosen: WIN if paramB is 0, otherwise another sword is placed.
		yield return new WaitForSeconds(0.02f);
		
		PM.paramFire--;
		
		if(PM.paramFire == 0)
		{
			if(PM.paramB == 0)
			{
				GM.setGameState(GameState.WIN);
			}
			else
			{
				PM.placePrick();
			}
		}
	}

	public void spokeFixed()
	{
		// Called once per spoke; the last one places the first sword and starts play. This path
		// places the sword whatever AutoFiremode is.
		PM.spokecount--;
		
		if(PM.spokecount == 0)
		{
			PM.placePrick();
			GM.setGameState(GameState.GAME);
		}
	}

	public void initiateLevelup(bool argIsNextlevel)
	{
		// true passes 1 and false passes 0 to LevelManager.setLevel with the flag set. gotoLevel
		// passes its number with the flag cleared.
		if(argIsNextlevel)
		{
			LM.setLevel(1, true);
		}
		else
		{
			LM.setLevel(0, true);
		}
	}

	public void gotoLevel(int arglevel)
	{
		LM.setLevel(arglevel, false);
	}
	
	public void incFires(int inc)
	{
		setFires(inc, true);
	}

	public void updateDartdisplay(int count)
	{
	}

	/// <summary>
	/// Either adds argFires to the running count or replaces the count with it.
	/// </summary>
	private void setFires(int argFires, bool isIncrement)
	{
		if(isIncrement == true)
		{
			iFires = iFires + argFires;
		}
		else
		{
			iFires = argFires;
		}
	}

	/*********** GET CONSTANTS *************/
	public int getLevelTarget()
	{
		return LM.getTarget();      // no_of_darts
	}

	public float getDartspeed()
	{
		return LM.parameters.Dartspeed;
	}

	public float getRingSpeed()
	{
		// Returns the disk's signed speed from its GlobeHandler, negative when it turns ANTI.
		return DISK.GetComponent<GlobeHandler>().getRotation();    // Globe

	}
	public void setSound(bool isSFX)
	{
		AM.setSound(isSFX);
	}
	
	public void playSFX(enSFX argSFX)
	{
		AM.playSFX(argSFX);
	}
}
