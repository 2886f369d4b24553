/*
 * Starts the particle system whenever SwordManager.placeSpark sends setEnable to this object.
 */
using UnityEngine;

public class SparkHandler : MonoBehaviour 
{
	Vector3 sparkPosition= new Vector3(0.0f,0.0f,-2.42f);
	void Start () 
	{
	}
	public void setEnable(bool argEnable)
	{
		particleSystem.Play();
	}
	
	void DetroyAfterDelay()
	{
		particleSystem.Stop();
	}
}
