/*
 * Each frame, moves this transform by the distance Cart moved since the previous frame, so it
 * follows the cart without being its child.
 */
using UnityEngine;

public class GunOnCart : MonoBehaviour
{
	public Transform Cart;

	public Vector3 CartStartPosition;

	public Vector3 CartDifferencetp;

	private void Start()
	{
		CartStartPosition = Cart.transform.position;
	}

	private void Update()
	{
		// The difference must be taken before CartStartPosition is overwritten, or the step would
		// always be zero.
		CartDifferencetp = Cart.transform.position - CartStartPosition;
		CartStartPosition = Cart.transform.position;
		transform.position += CartDifferencetp;
	}
}
