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
		base.rigidbody.centerOfMass = new Vector3(base.rigidbody.centerOfMass.x, base.rigidbody.centerOfMass.y, base.rigidbody.centerOfMass.z);
	}

	private void Update()
	{
		if (base.transform.position.z != -13.89363f)
		{
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -13.89363f);
		}
		// The check runs only when y differs from exactly 0, so a cart that is already flat is
		// left untouched.
		if (base.transform.rotation.eulerAngles.y != 0f)
		{
			this.xRotation = this.CartOriginalRotation.eulerAngles.x;
			this.yRotation = this.CartOriginalRotation.eulerAngles.y;
			this.zRotation = base.transform.rotation.eulerAngles.z;
			this.CartRotation.eulerAngles = new Vector3(this.xRotation, this.yRotation, this.zRotation);
			base.transform.rotation = this.CartRotation;
		}
	}
}
