/*
 * Plays background music and one-shot effects through two AudioSources, with one on/off flag
 * stored in PlayerPrefs under "Sound" as 1 or 0. soundState gates both the music and every effect,
 * and setBGM swaps between the menu and game clips.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	[SerializeField]
	private  AudioSource asBGM;
	[SerializeField]
	private  AudioSource asSFX;
	[SerializeField]
	private AudioClip bgmMenu;
	[SerializeField]
	private AudioClip bgmGame;
	[SerializeField]
	private AudioClip sfxFire;
	[SerializeField]
	private AudioClip sfxSpark;
	[SerializeField]
	private AudioClip sfxGreen;
	[SerializeField]
	private AudioClip sfxRed;
	bool soundState;
	
	private SoundManager() {
	}
	
	private static SoundManager instance = null;
	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if(instance == null)
				{
					GameObject obj = new GameObject("_soundmanager");
					instance = obj.AddComponent<SoundManager>();
				}
			}
			return instance;
		}
	}
	
	void Start () {
		
		// GetInt gives 0 for a missing key, so the HasKey check below makes a first run default to
		// sound on.
		int curVal = PlayerPrefs.GetInt("Sound");
		
		// Runs while soundState is still false, so it only assigns the menu clip and stops;
		// setSound(true) then starts it.
		setBGM(true);
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound",1);
			curVal = 1;
		}
			
		if(curVal == 1)
			setSound(true);
		else
			setSound(false);
	}
	
	public bool getSoundState()
	{
		return soundState;
	}


	public void setSound(bool isSound)
	{
		soundState = isSound;
		if(soundState)
		{
			asBGM.Play();
		}
		else if(!soundState)
		{
			asBGM.Pause();
		}
			
		if(isSound)
			PlayerPrefs.SetInt("Sound",1);
		else
			PlayerPrefs.SetInt("Sound",0);
		
	}
	
	public void setBGM(bool ismenu)
	{
		if(ismenu)
		{
			asBGM.clip = bgmMenu;			
		}
		else
		{
			asBGM.clip = bgmGame;
		}
		if(soundState)
		{
			asBGM.Play();
		}
		else if(!soundState)
		{
			asBGM.Stop();
		}	
	}
		
	public void playSFX(enSFX sfx)
	{
		// Effects are dropped, not queued, while sound is off; SWORD plays the fire clip.
		if(!soundState)
			return;
		
		switch(sfx)
		{
			case enSFX.SPARK:
				asSFX.PlayOneShot(sfxSpark);
				break;
			case enSFX.SWORD:
				asSFX.PlayOneShot(sfxFire);
				break;
			case enSFX.GREEN:
				asSFX.PlayOneShot(sfxGreen);
				break;
			case enSFX.RED:
				asSFX.PlayOneShot(sfxRed);
				break;
		}
	}
}
