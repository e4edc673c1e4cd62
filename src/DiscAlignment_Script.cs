/*
 * Each frame, sets only the disc's y so it sits on the ground below its WheelCollider. It raycasts
 * from the collider's center along the collider's local down axis, with reach radius +
 * suspensionDistance + RayCastOffset.
 */
using UnityEngine;

public class DiscAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	private RaycastHit hit;

	private Vector3 ColliderCenterPoint;

	public float GroundOffset;

	public float RayCastOffset;

	private void Update()
	{
		this.ColliderCenterPoint = this.CorrespondingCollider.transform.TransformPoint(this.CorrespondingCollider.center);
		if (Physics.Raycast(this.ColliderCenterPoint, -this.CorrespondingCollider.transform.up, out this.hit, this.CorrespondingCollider.radius + this.CorrespondingCollider.suspensionDistance + this.RayCastOffset))
		{
			// On a hit, the disc's y is the ground height plus the radius plus GroundOffset. For
			// example, a hit at y=2 with radius 0.5 and offset 0 gives 2.5.
			base.transform.position = new Vector3(base.transform.position.x, this.hit.point.y + this.CorrespondingCollider.radius + this.GroundOffset, base.transform.position.z);
		}
		else
		{
			// With nothing in reach, the disc drops suspensionDistance below the collider center.
			base.transform.position = new Vector3(base.transform.position.x, this.ColliderCenterPoint.y - this.CorrespondingCollider.suspensionDistance, base.transform.position.z);
		}
	}
}
