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
		this.CartStartPosition = this.Cart.transform.position;
	}

	private void Update()
	{
		// The difference must be taken before CartStartPosition is overwritten, or the step would
		// always be zero.
		this.CartDifferencetp = this.Cart.transform.position - this.CartStartPosition;
		this.CartStartPosition = this.Cart.transform.position;
		base.transform.position += this.CartDifferencetp;
	}
}
