/*
 * Reads a level number from the on-screen number keyboard into the static levelno, which the menu
 * and fail screens read when their play button is pressed. enableLevelInput(true) loads the level
 * limits and opens the keyboard; OnGUI then parses the text once the keyboard closes.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class LevelInput : MonoBehaviour {

	public static int levelno = 1;
	bool isKeyboard;
	Rect posTxtField = new Rect(0f, 0f, 40f, 30f);
	string tfText;
	public GameObject txtLevel;
	public int MaxLevel;


	TouchScreenKeyboard keyboard;


	void Start () {

	}

	void OnGUI()
	{
		if(isKeyboard)
		{
			// Integer division scales the font in steps: a 1080-pixel screen gives 2, so size 56,
			// and a 600-pixel screen gives 1, so 28.
			GUI.skin.textField.fontSize = 28 * (Screen.height / 480);
			GUI.skin.textField.alignment = TextAnchor.MiddleLeft;

			if(keyboard.done == true || keyboard.wasCanceled == true)
			{
				tfText = keyboard.text;
				// Only digits are kept, so "12a" becomes 12. Empty or unparsable text leaves
				// levelno at 0, which fails the range check.
				tfText = Regex.Replace(tfText, "[^0-9]", string.Empty); // remove unnecessary characters
				int.TryParse(tfText, out levelno);
				
				if(levelno < 1 || levelno > MaxLevel)
				{
					tfText = MaxLevel.ToString();
					// Out-of-range input shows MaxLevel in the label and plays it.
					levelno = MaxLevel;
				}

				txtLevel.guiText.text = tfText;
			}
		}
	}

	// isKB = Enable/Disable keyboard
	public void enableLevelInput(bool isKB)
	{
		isKeyboard = isKB;
		if(isKeyboard == true)
		{
			MaxLevel = LevelManager.Instance.getmaxLevel();
			levelno = LevelManager.Instance.getLevel();
			
			// GetScreen
			posTxtField.x = Screen.width * txtLevel.transform.position.x * 0.97f;
			posTxtField.y = Screen.height * (0.97f - txtLevel.transform.position.y);
			posTxtField.width = Screen.width * 0.15f;
			posTxtField.height = Screen.height * 0.06f; 

			tfText = string.Empty;
			keyboard = TouchScreenKeyboard.Open (tfText, TouchScreenKeyboardType.NumberPad);


		}
	}
}
