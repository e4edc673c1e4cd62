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
		ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.radius + CorrespondingCollider.suspensionDistance + RayCastOffset))
		{
			// On a hit, the disc's y is the ground height plus the radius plus GroundOffset. For
			// example, a hit at y=2 with radius 0.5 and offset 0 gives 2.5.
			transform.position = new Vector3(transform.position.x, hit.point.y + CorrespondingCollider.radius + GroundOffset, transform.position.z);
		}
		else
		{
			// With nothing in reach, the disc drops suspensionDistance below the collider center.
			transform.position = new Vector3(transform.position.x, ColliderCenterPoint.y - CorrespondingCollider.suspensionDistance, transform.position.z);
		}
	}
}
