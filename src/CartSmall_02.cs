/*
 * Holds the cart on a fixed z plane each frame and strips out yaw by rebuilding its rotation. Only
 * the current z roll survives, while x and y come from CartOriginalRotation.
 */
using UnityEngine;

public class CartSmall_02 : MonoBehaviour
{
	private float xRotation;

	private float yRotation;

	private float zRotation;

	private Quaternion CartRotation;

	private Quaternion CartOriginalRotation;

	private void Awake()
	{
	}

	private void Start()
	{
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, rigidbody.centerOfMass.y, rigidbody.centerOfMass.z);
	}

	private void Update()
	{
		if (transform.position.z != -13.89363f)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, -13.89363f);
		}
		// The check runs only when y differs from exactly 0, so a cart that is already flat is
		// left untouched.
		if (transform.rotation.eulerAngles.y != 0f)
		{
			xRotation = CartOriginalRotation.eulerAngles.x;
			yRotation = CartOriginalRotation.eulerAngles.y;
			zRotation = transform.rotation.eulerAngles.z;
			CartRotation.eulerAngles = new Vector3(xRotation, yRotation, zRotation);
			transform.rotation = CartRotation;
		}
	}
}
