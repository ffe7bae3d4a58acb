/*
 * Turns mouse motion into camera rotation around the starting orientation. The accumulated angles
 * are public statics, so PlayerCannon and PlayerDetector can rebuild the aim direction from them
 * without a reference to this component.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 0.15f;
	public float sensitivityY = 0.05f;
	
	public float minimumX = -360f;
	public float maximumX = 360f;
	
	public float minimumY = -3f;
	public float maximumY = 3f;
	
	/// <summary>
	/// Shared by every MouseLook instance: two components would add into the same angles.
	/// </summary>
	public static float rotationX = 0;
    public static float rotationY = 0;

	Quaternion originalRotation;
	
	void Update ()
	{
		// Only MouseX mode yaws. Every other mode, MouseXAndY included, pitches from the Y axis
		// alone.
		if (axes == RotationAxes.MouseX)
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;


			rotationX = ClampAngle (rotationX, minimumX, maximumX);

			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
            transform.localRotation = originalRotation * xQuaternion;
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			
			// With the defaults, pitch is held within ±3 degrees.
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
            transform.localRotation = originalRotation * yQuaternion;
		}
	}
	
	void Start()
	{
		// Make the rigid body not change rotation
        if (rigidbody)
			rigidbody.freezeRotation = true;

		// Captured once so each frame's rotation is applied on top of the start pose rather than
		// compounding.
		originalRotation = transform.localRotation;
	}
	
	/// <summary>
	/// Wraps the angle by at most one turn, then clamps it. For example, 370 becomes 10, which
	/// passes the ±360 yaw limits unchanged.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
	
}
