using UnityEngine;

/// <summary>
/// Holds the object on a fixed z plane, keeps only its z roll, and each physics step pushes it
/// vertically by an amount set by the sine of that roll. The vector is computed in Update and
/// applied in FixedUpdate.
/// </summary>
public class ForceOnCart : MonoBehaviour
{
	private Quaternion CartRotation;

	public float CartForce;

	private float xRotation;

	private float yRotation;

	private float zRotation;

	private Quaternion CartOriginalRotation;

	private Vector3 ForceOnCartVector = new Vector3(0f, 0f, 0f);

	private void Awake()
	{
		// Stored in Awake, before any physics has turned the object, so the rebuilt rotation keeps
		// the starting x and y.
		CartOriginalRotation = transform.rotation;
	}

	private void Start()
	{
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
		// Only y is ever set, so the force is purely vertical. For example, z=30 gives 0.5, and
		// z=330 gives -0.5, which pushes downward.
		ForceOnCartVector.y = Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
		print(ForceOnCartVector.y);
	}

	private void FixedUpdate()
	{
		// This uses whatever vector the most recent Update left. Before the first Update it is
		// zero.
		rigidbody.AddForce(ForceOnCartVector * CartForce);
	}
}
