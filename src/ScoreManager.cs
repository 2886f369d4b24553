/*
 * Keeps the running score and fire count in a singleton and writes the score into the guiScore
 * text; only the two-argument setScore and reset touch that text.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	private static ScoreManager instance;
	double score;
	int fires;
	public GUIText guiScore;
	
	public static ScoreManager Instance
   	{
       		get{
	               // Uses a ScoreManager already in the scene if there is one; otherwise adds one
	               // to a new object that survives scene loads.
	               if (instance == null)
	               {
			    instance = FindObjectOfType(typeof (ScoreManager)) as ScoreManager;
	                    if (instance == null)
	                    {
	                        GameObject obj = new GameObject("_scoremanager");
	                        DontDestroyOnLoad(obj);
	                        instance = obj.AddComponent<ScoreManager>();
	                    }
	               }
	               
		       return instance;
		}
   	}
	public void setScore(double argScore)
	{
		score = argScore;
	}
	
	public void setScore(double argScore, bool Increment)
	{
		if(Increment)
		{
			score += argScore;
		}
		else
		{
			score = argScore;
		}
		guiScore.guiText.text = (getScore()).ToString();
	}
	
	public void setFires(int argFires, bool isIncrement)
	{
		if(isIncrement)
		{
			fires = fires + argFires;
		}
		else	
			fires = argFires;
	}
	
	public int getScore()
	{
		// The cast truncates toward zero, so a score of 12.9 reports and displays as 12.
		return ((int)score);
	}
	
	public int getFires()
	{
		return (fires);
	}
	
	public void reset()
	{
		score = 0;
		fires = 0;
		guiScore.guiText.text = "0";
	}
	
}
