/*
 * Shifts the rigidbody's center of mass by +1.5 on x and -1.5 on y once in Start, then each frame
 * snaps the cart back onto a fixed z plane.
 */
using UnityEngine;

public class Cart : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x + 1.5f, rigidbody.centerOfMass.y - 1.5f, rigidbody.centerOfMass.z);
	}

	private void Update()
	{
		// The exact float comparison means any drift, however small, is undone.
		if (transform.position.z != -13.89363f)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, -13.89363f);
		}
	}
}
