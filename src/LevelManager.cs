/*
 * Keeps the current level and the best level reached, saving the best to PlayerPrefs under one key
 * and reaching callers through a lazily found or created singleton. Each level change may reload
 * that level's parameters from the XML parser and rescale them, and always ends by notifying
 * GameManager.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	private static LevelManager instance = null;

	private LevelManager() { }

	public static LevelManager Instance
	{
		get
		{
			if (instance == null)
			{
				// An existing component in the scene is reused first; only when none exists is a
				// persistent GameObject built, so the getter never returns null.
				instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
				if (instance == null)
				{
					GameObject obj = new GameObject("_levelmanager");
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<LevelManager>();
				}
			}
			return instance;
		}
	}

	public GUIText guiLevel;
	private int level = 1;
	private int maxLevel = 1;
	private string key = "HighLevel";
	void Awake()
	{
		maxLevel = 1;
		if (PlayerPrefs.HasKey(key))
		{
			maxLevel = PlayerPrefs.GetInt(key);
		}
		else
		{
			// On first run the key is seeded with 1 and saved, so later runs read a stored best.
			PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.Save();
		}
	}
	public levelParam parameters = new levelParam();

	public int getLevel()
	{
		return level;
	}

	public int getmaxLevel()
	{
		return maxLevel;
	}

	public int getTarget()
	{
		return 0;
	}

	public clsRotation getRotationParams()
	{
		return parameters.Rotation;
	}

	public void setLevel(int argLevel, bool isIncrement)
	{
		if (isIncrement)
		{
			level = level + argLevel;
			// The wrap above 1000 comes before the best level is saved, so 1001 is never stored.
			if (level > 1000)
			{
				level = 1;
			}
			if (level > maxLevel)
			{
				maxLevel = level;
				PlayerPrefs.SetInt(key, maxLevel);
			}
			// A zero or negative step still updates the best level and notifies GameManager but
			// keeps the parameters already loaded.
			if (argLevel > 0)
			{
				setLevelParams();
			}
		}
		else
		{
			level = argLevel;
			if (level > 1000)
			{
				level = 1;
			}
			setLevelParams();
		};
		
		GameManager.Instance.HandleOnLevelChange();
	}
	
	public void reset()
	{
		level = 1;
		// The non-increment branch leaves maxLevel alone, so the best is lowered to 1 afterwards,
		// in memory only.
		setLevel(level,false);
		maxLevel = 1;
	}

	public void setLevelParams()
	{
		// The XML index is zero-based, so level 1 reads entry 0.
		parameters = UnBMXmlParser.Instance.ParsingXML(level - 1);

		parameters.Rotation.setRotation(0, 360);

		// The factors act on freshly parsed values, so repeated calls don't compound; a parsed
		// Dartspeed of 2 becomes 120.
		float _scaleUp = 100f;		
		parameters.AutoFireInterval *= _scaleUp;
		parameters.TimeToFinish *= _scaleUp;

		_scaleUp = 180f;

		parameters.Rotation.slowAt *= _scaleUp;
		parameters.Rotation.fastAt *= _scaleUp;
		parameters.Rotation.leftAt *= _scaleUp;
		parameters.Rotation.riteAt *= _scaleUp;

		_scaleUp = 60f;
		parameters.Dartspeed *= _scaleUp;
		parameters.Rotation.speed *= _scaleUp;
		parameters.Rotation.speedFast *= _scaleUp;
		parameters.Rotation.speedSlow *= _scaleUp;
		parameters.level = level;
	}
}
