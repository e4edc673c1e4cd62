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
		this.ColliderCenterPoint = this.CorrespondingCollider.transform.TransformPoint(this.CorrespondingCollider.center);
		if (Physics.Raycast(this.ColliderCenterPoint, -this.CorrespondingCollider.transform.up, out this.hit, this.CorrespondingCollider.radius + this.CorrespondingCollider.suspensionDistance + this.RayCastOffset))
		{
			base.transform.position = new Vector3(base.transform.position.x, this.hit.point.y + this.CorrespondingCollider.radius + this.GroundOffset, base.transform.position.z);
		}
		else
		{
			base.transform.position = new Vector3(base.transform.position.x, this.ColliderCenterPoint.y - this.CorrespondingCollider.suspensionDistance, base.transform.position.z);
		}
		// Spin goes on the local x axis and steer on y, both composed after the collider's own
		// rotation. This uses the spin from before this frame's increment.
		base.transform.rotation = this.CorrespondingCollider.transform.rotation * Quaternion.Euler(this.RotationValue, this.CorrespondingCollider.steerAngle, 0f);
		// rpm × 6 converts revolutions per minute into degrees per second (360/60). For example,
		// 10 rpm adds 60° each second, scaled by the frame time.
		this.RotationValue += this.CorrespondingCollider.rpm * 6f * Time.deltaTime;
	}
}
