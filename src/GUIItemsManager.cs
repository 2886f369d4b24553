using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE { Entering, Settled }

/// <summary>
/// Base of the five screens. A screen takes input only once settled; it has no entry animation, so
/// Init settles it at once. While settled, the phone's back key calls CustomBackButtonEvent.
/// </summary>
public abstract class GUIItemsManager : MonoBehaviour
{
	protected eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;

	protected void Init()
	{
		foreach (GUIItem item in GetComponentsInChildren<GUIItem>())
		{
			item.manager = this;
		}
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public abstract void OnSelectedEvent(GUIItem item);

	public abstract void CustomBackButtonEvent();

	void Update()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && Input.GetKeyDown(KeyCode.Escape))
		{
			CustomBackButtonEvent();
		}
	}
}
