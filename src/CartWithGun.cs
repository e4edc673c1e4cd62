using UnityEngine;

/// <summary>
/// Keeps the gun cart on one z plane with only z roll free. Each frame it passes the cart's roll to
/// MainScript's PushkaScript as two angle values. Each physics step, while MainScript reports a
/// shot by player 1, it pushes the cart opposite to the shooting direction.
/// </summary>
public class CartWithGun : MonoBehaviour
{
	private float xRotation;

	private float yRotation;

	private float zRotation;

	private Quaternion CartRotation;

	private Quaternion CartOriginalRotation;

	private MainScript Main_script;

	private void Awake()
	{
		// Looked up in Awake so Main_script is ready before the first Update or FixedUpdate.
		Main_script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}

	private void Start()
	{
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, rigidbody.centerOfMass.y - 1.5f, rigidbody.centerOfMass.z);
	}

	private void Update()
	{
		if (transform.position.z != -13.89363f)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, -13.89363f);
		}
		if (transform.rotation.eulerAngles.y != 0f)
		{
			xRotation = CartOriginalRotation.eulerAngles.x;
			yRotation = CartOriginalRotation.eulerAngles.y;
			zRotation = transform.rotation.eulerAngles.z;
			CartRotation.eulerAngles = new Vector3(xRotation, yRotation, zRotation);
			transform.rotation = CartRotation;
		}
		// Deg2Rad converts degrees to radians, so the sign of the sine tells which half of
		// the circle z is in. For a negative sine (z in 180–360), 360 is subtracted to make the
		// roll negative. For example, z=350 gives -10, so R=132 and L=253.
		if (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad) < 0f)
		{
			Main_script.PushkaScript.pushkarotationR = 122f - (transform.rotation.eulerAngles.z - 360f);
			Main_script.PushkaScript.pushkarotationL = 243f - (transform.rotation.eulerAngles.z - 360f);
		}
		// For a positive sine (z in 0–180), z is used directly. For example, z=10 gives R=112 and
		// L=233. When the sine is exactly zero, neither branch runs and the previous values stay.
		if (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad) > 0f)
		{
			Main_script.PushkaScript.pushkarotationR = 122f - transform.rotation.eulerAngles.z;
			Main_script.PushkaScript.pushkarotationL = 243f - transform.rotation.eulerAngles.z;
		}
	}

	private void FixedUpdate()
	{
		// Both conditions must hold. The force is reapplied every physics step for as long as
		// shootflag stays true.
		if (Main_script.shootflag == true & Main_script.whoisplayer == 1)
		{
			rigidbody.AddForce(-Main_script.PushkaScript.ShootingVector * Main_script.PushkaScript.finalforce * Main_script.PushkaScript.shootForce * 10f);
		}
	}
}
