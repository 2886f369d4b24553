/*
 * Turns its object around Epicentre's vertical axis each frame while the game is in GAME, WIN or
 * FAIL, with direction and speed taken from a clsRotation copied from the level. Optional modes
 * swing it like a pendulum, switch between fast and slow over an angle range, flip direction or
 * speed on each click, or blink it once per second. The blink also hides or restores the swords
 * under SwordManager's Dummy. GameManager drives it through SendMessage calls to
 * copyRotationParams, resetParams and enableRenderer, and reads getRotation.
 */
using UnityEngine;

public class GlobeHandler : MonoBehaviour
{
	public clsRotation myparam = new clsRotation();
	private EventManager sEventManager;
	private Vector3 mvRotateAroundAxis = new Vector3(0.0f, 1.0f, 0.0f);
	private Transform mTransform;
	private float dt;	// delta per fram
	private Vector3 nowAngle;	// nowAngle.y
	public Transform Epicentre;
	public GameObject goGlobe;

//	Speed
	private float nowspeed;

//	To create flicker
	private float tmrFlicker;

	public bool pauseRotation;

	void Start()
	{
		sEventManager = EventManager.Instance;
		mTransform = this.transform;
	}

	public void copyRotationParams(clsRotation argObj)
	{
		myparam.copy(argObj);
	}

	/// <summary>
	/// Clears the rotation to identity and restarts from the base speed of whichever parameters
	/// were last copied.
	/// </summary>
	public void resetParams()
	{
		mTransform.rotation = Quaternion.identity;
		nowspeed = myparam.speed;
	}

	void Update()
	{
		if(sEventManager.gamestate != GameState.GAME && sEventManager.gamestate != GameState.WIN && sEventManager.gamestate != GameState.FAIL)
			return;

		dt = Time.deltaTime;	// Frame update delta time

		// Rotation
		if(myparam.mode == ROTMODE.CLOCK)
		{
			// RotateAround takes degrees, so nowspeed is in degrees per second.
			mTransform.RotateAround(Epicentre.position, mvRotateAroundAxis, nowspeed * dt);
		}
		else if(myparam.mode == ROTMODE.ANTI)
		{
			mTransform.RotateAround(Epicentre.position, mvRotateAroundAxis, -nowspeed * dt);
		}

		// Flicker mode
		if(myparam.isFlickermode)
		{
			// tmrFlicker starts at 0, so the first toggle comes on the first frame in flicker
			// mode, then once per second. Outside GAME a hidden object is shown again. The object
			// named "Dummy" is never toggled here.
			tmrFlicker -= Time.deltaTime;
			if(tmrFlicker < 0)
			{
				tmrFlicker = 1.0f;

				if(sEventManager.gamestate == GameState.GAME)
				{
					if(gameObject.name != "Dummy")
					{
						renderer.enabled = !renderer.enabled;

						enableRenderer( renderer.enabled );
					}
				}
				else if ((gameObject.name != "Dummy") && !(renderer.enabled)) {
					enableRenderer (true);
				}

			}
		}

		// Euler y lies between 0 and 360, so riteAt, leftAt, slowAt and fastAt are compared in
		// that range.
		nowAngle = mTransform.rotation.eulerAngles;

		// Pendulum mode
		if(myparam.isPENDmode)
		{
			nowspeed = myparam.speed;
			if(myparam.mode == ROTMODE.CLOCK)
			{
				if(nowAngle.y >= myparam.riteAt)
				{
					myparam.mode = ROTMODE.ANTI;
				}
			}
			else if(myparam.mode == ROTMODE.ANTI)
			{
				if(nowAngle.y <= myparam.leftAt)
				{
					myparam.mode = ROTMODE.CLOCK;
				}
			}
		}

		// Fast Slow mode
		if(myparam.isFSmode)
		{
			// Fast-slow mode recomputes the speed every frame, so it overrides both the pendulum
			// speed and any click change below. Example: with slowAt 90 and fastAt 180, an angle
			// of 120 gives speedSlow and an angle of 200 gives speedFast.
			nowspeed = myparam.speedFast;

			if(nowAngle.y >= myparam.slowAt && nowAngle.y <= myparam.fastAt)
			{
				nowspeed = myparam.speedSlow;
			}
		}
		else if (myparam.isFastonFiremode == false)
		{
			nowspeed = myparam.speed;
		}

		if (Input.GetMouseButtonDown(0))
		{
			// Alt on every fire
			if ((myparam.isAltonFiremode) == true) {

				// Toggle mode
				if (myparam.mode == ROTMODE.ANTI) {
					myparam.mode = ROTMODE.CLOCK;
				} else {
					myparam.mode = ROTMODE.ANTI;
				}
			}


			if (myparam.isFastonFiremode == true) {
				// Each click swaps speeds. With speedSlow 50 and speedFast 200, a speed of 50
				// becomes 200, and the next click makes it 50.
				if (nowspeed < myparam.speedFast)
				{
					nowspeed = myparam.speedFast;
				}
				else
				{
					nowspeed = myparam.speedSlow;
				}
			}

		}
	}

	public void enableRenderer(bool isRenderEnabled) {
		if (myparam.isFlickermode == false) {
			return;
		}
		// Hiding disables every mesh under the Dummy except this object's own. Showing turns each
		// child named "Spoke" back into a glow or a sword by its tag, before this renderer is
		// enabled.
		if (isRenderEnabled == false) {
			MeshRenderer[] allMeshes;
			allMeshes = SwordManager.Instance.Dummy.GetComponentsInChildren<MeshRenderer>();
		
			foreach (Renderer item in allMeshes) {
				if (item.gameObject != this.transform.gameObject) {
					item.enabled = isRenderEnabled;
				}

			}
		}
		else {
			Transform[] alltransform;
			alltransform = SwordManager.Instance.Dummy.GetComponentsInChildren<Transform>();
			foreach(Transform item in alltransform) {

				if (!item) {

					continue;
				}
				GameObject obj = item.gameObject;
				if (item.name == "Spoke") {
					if (obj.tag == "Sword") {
						obj.GetComponent<Prick>().setGlow();
					} else {
						obj.GetComponent<Prick>().setSword();
					}
				}
			}
		}

		renderer.enabled = isRenderEnabled;

	}


	/// <summary>
	/// Returns signed degrees per second, negative for ANTI.
	/// </summary>
	public float getRotation()
	{
		float sDelta;
		if (myparam.mode == ROTMODE.ANTI)
		{
			sDelta = -nowspeed;
		}
		else
		{
			sDelta = nowspeed;
		}
		return sDelta;
	}
}
