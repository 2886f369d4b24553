/*
 * Each frame either orbits this object around target about the world Y axis or spins it about its
 * own Z axis.
 */
using UnityEngine;

public class RotaRevolution : MonoBehaviour
{
	public float RotationSpeed;
	public float OrbitSpeed;
	public Transform target;
	
	public Transform mTransform;
	Vector3 mRotationAxis = new Vector3 (0, 0, 0);
	
	void Start ()
	{
		mTransform = transform;
	}

	void Update ()
	{
		// A RotationSpeed of zero selects orbiting, and any other value ignores OrbitSpeed.
		if (RotationSpeed == 0) {
			mRotationAxis.Set (0, 1, 0);
			mTransform.RotateAround (target.position, mRotationAxis, OrbitSpeed * Time.deltaTime);
		} else {
			mRotationAxis.Set (0, 0, 1);
			mTransform.Rotate (mRotationAxis, RotationSpeed * Time.deltaTime);
			
		}		
	}
	
	public void setOrbitSpeed (float speed)
	{
		OrbitSpeed = speed;
	}
}
