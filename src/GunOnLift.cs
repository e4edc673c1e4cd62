/*
 * Keeps this object riding along with LiftPanel by adding the panel's movement since the last
 * frame to its own position every frame.
 */
using UnityEngine;

public class GunOnLift : MonoBehaviour {

public Transform LiftPanel;
public Vector3 LiftStartPosition;
public Vector3 LiftDifferencetp;

	void Start () {
	LiftStartPosition = LiftPanel.transform.position;
	}
	

	void Update () {
	LiftDifferencetp = LiftPanel.transform.position - LiftStartPosition;
	// The current position becomes the new reference, so the next frame adds only fresh movement.
	LiftStartPosition = LiftPanel.transform.position;
	transform.position += LiftDifferencetp;
	}
}
