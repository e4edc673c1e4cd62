/*
 * Adds a rightward push to any object whose root is tagged CartWithGun when it enters this
 * trigger.
 */
using UnityEngine;

public class ColliderAddForceOnCart : MonoBehaviour
{
	public int CartForceFirstTouch;

	public int CartForce;

	private bool firsttouch;

	private void Start()
	{
	}

	private void OnTriggerEnter(Collider collision)
	{
		if (collision.transform.root.tag == "CartWithGun")
		{
			// Only the first entry ever uses CartForceFirstTouch. The flag is never reset, so
			// every later entry uses CartForce.
			if (!firsttouch)
			{
				collision.transform.root.rigidbody.AddForce(Vector3.right * CartForceFirstTouch);
				firsttouch = true;
			}
			else
			{
				collision.transform.root.rigidbody.AddForce(Vector3.right * CartForce);
			}
		}
	}

	private void Update()
	{
	}
}
