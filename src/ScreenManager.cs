using UnityEngine;

/// <summary>
/// Shows one screen at a time. LoadScreen destroys the screen shown and instantiates the prefab of
/// that name, so each opening runs the screen's Awake and Start again.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	[SerializeField]
	private GameObject[] screens;
	private GameObject current;

	public void LoadScreen(string screenName)
	{
		if (current != null)
			Destroy(current);

		foreach (GameObject screen in screens)
		{
			if (screen.name == screenName)
			{
				current = Instantiate(screen) as GameObject;
				current.SetActive(true);
			}
		}
	}
}
