using UnityEngine;

/// <summary>
/// A button of a screen, told apart by its name. A touch on it goes to its screen.
/// </summary>
public class GUIItem : MonoBehaviour
{
	[HideInInspector]
	public GUIItemsManager manager;

	void OnMouseUpAsButton()
	{
		manager.OnSelectedEvent(this);
	}
}
