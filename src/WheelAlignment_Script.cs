/*
 * Places a wheel mesh on the ground under its WheelCollider the same way a ray-based disc does. It
 * also turns the mesh to match the collider's rotation, steer angle and accumulated spin.
 */
using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	private float RotationValue;

	private RaycastHit hit;

	private Vector3 ColliderCenterPoint;

	public float RayCastOffset;

	public float GroundOffset;

	private void Update()
	{
		ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.radius + CorrespondingCollider.suspensionDistance + RayCastOffset))
		{
			transform.position = new Vector3(transform.position.x, hit.point.y + CorrespondingCollider.radius + GroundOffset, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x, ColliderCenterPoint.y - CorrespondingCollider.suspensionDistance, transform.position.z);
		}
		// Spin goes on the local x axis and steer on y, both composed after the collider's own
		// rotation. This uses the spin from before this frame's increment.
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		// rpm × 6 converts revolutions per minute into degrees per second (360/60). For example,
		// 10 rpm adds 60° each second, scaled by the frame time.
		RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
	}
}
