using UnityEngine;

public enum type_UDLR { UP, DOWN, LEFT, RIGHT }

/// <summary>
/// A blade of the SwordManager pool. A placed blade waits for a tap; a spoke flies as soon as
/// activateSpokes is called. Both fly straight to the disc's centre until their tip, this object's
/// position, reaches the rim. There a blade already on the disc within hitDistance means a strike
/// and the level fails; otherwise the blade sticks to colparent and turns with the disc.
/// </summary>
public class Prick : MonoBehaviour
{
	public GameObject colparent;
	public GameObject tCounter;
	public type_UDLR UDLR;

	[SerializeField]
	private Material matHandle;
	[SerializeField]
	private Material matSword;
	[SerializeField]
	private Material matGlow;
	[SerializeField]
	private float rimRadius = 2.0f;
	[SerializeField]
	private float hitDistance = 0.8f;

	private bool isFired;
	private bool isSpoke;

	public void reset()
	{
		isFired = false;
		isSpoke = false;
		gameObject.tag = "Untagged";
	}

	public void setHandle()
	{
		setLook(matHandle);
	}

	public void setSword()
	{
		setLook(matSword);
	}

	public void setGlow()
	{
		setLook(matGlow);
	}

	private void setLook(Material look)
	{
		renderer.material = look;
		renderer.enabled = true;
	}

	public void activateSpokes()
	{
		isSpoke = true;
		isFired = true;
	}

	void Update()
	{
		GameState state = EventManager.Instance.gamestate;
		if (!isFired)
		{
			// In mirror mode both waiting blades fire on the same tap.
			if (state == GameState.GAME && Input.GetMouseButtonDown(0))
			{
				isFired = true;
				GameManager.Instance.playSFX(enSFX.SWORD);
				GameManager.Instance.incFires(1);
			}
			return;
		}

		// Spokes fly while PAUSED and blades in GAME, so nothing lands after a win or a fail.
		if (state != (isSpoke ? GameState.PAUSED : GameState.GAME))
			return;

		// colparent turns in place at the disc's centre.
		Vector3 centre = colparent.transform.position;
		Vector3 offset = transform.position - centre;
		float distance = offset.magnitude - GameManager.Instance.getDartspeed() * Time.deltaTime;
		if (distance > rimRadius)
		{
			transform.position = centre + offset * (distance / offset.magnitude);
			return;
		}
		transform.position = centre + offset * (rimRadius / offset.magnitude);
		land();
	}

	private void land()
	{
		foreach (Prick other in colparent.GetComponentsInChildren<Prick>())
		{
			if ((other.transform.position - transform.position).magnitude < hitDistance)
			{
				EventManager.Instance.setGameState(GameState.FAIL);
				return;
			}
		}

		enabled = false;
		transform.parent = colparent.transform;
		name = "Spoke";
		if (isSpoke)
		{
			setSword();
			GameManager.Instance.spokeFixed();
		}
		else
		{
			gameObject.tag = "Sword";
			setGlow();
			SwordManager.Instance.placeSpark(transform.position);
			GameManager.Instance.playSFX(enSFX.SPARK);
			GameManager.Instance.doLevelupOrDart();
		}
	}
}
