/*
 * Keeps a small cart on a fixed z plane with only its z roll left free, lowers its center of mass,
 * and adds to the shared score when a doll hits it. MainScript is found by object name in Start
 * and is read on every collision.
 */
using UnityEngine;

public class CartSmall : MonoBehaviour
{
	private float xRotation;

	private float yRotation;

	private float zRotation;

	private Quaternion CartRotation;

	private Quaternion CartOriginalRotation;

	private MainScript Main_Script;

	private void Awake()
	{
	}

	private void Start()
	{
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x - 0.015f, rigidbody.centerOfMass.y - 1f, rigidbody.centerOfMass.z);
		// Found by name, so a scene object called MainScriptObject with a MainScript component
		// must exist before Start.
		Main_Script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}

	private void OnCollisionEnter(Collision collision)
	{
		// The single & evaluates both sides. Every separate contact from a Doll-rooted object adds
		// 10 while targettouchflag is false.
		if (collision.transform.root.tag == "Doll" & !Main_Script.targettouchflag)
		{
			Global.TotalScore += 10;
		}
	}

	private void Update()
	{
		if (transform.position.z != -13.89363f)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, -13.89363f);
		}
		// Any nonzero yaw rebuilds the rotation. The current z roll is kept and x and y are taken
		// from CartOriginalRotation.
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
