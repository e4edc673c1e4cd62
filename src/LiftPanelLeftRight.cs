/*
 * Moves lift_panel back and forth between the Left_napr and Right_napr markers at moving_speed
 * units per second. Reaching or passing a marker's x flips the two direction flags.
 */
using UnityEngine;

public class LiftPanelLeftRight : MonoBehaviour {

public Transform lift_panel;
public Transform Right_napr;
public Transform Left_napr;
bool move_down;
bool move_up = true;
public float moving_speed = 5.0f;

	void Start () {
	}

	void Update () {
		if(lift_panel.transform.position.x >= Right_napr.transform.position.x) { move_up = false; move_down = true;}
	// Translate is in Right_napr's local space, so the marker's forward (z) axis must point toward
	// the right end.
	if(move_up)lift_panel.transform.Translate (0 ,0, Time.deltaTime*moving_speed, Right_napr.transform);

		if(lift_panel.transform.position.x <= Left_napr.transform.position.x) { move_up = true; move_down = false;}
	// Moves along negative z in Left_napr's local space, so that marker must be oriented to match.
	if(move_down)lift_panel.transform.Translate (0 ,0, -Time.deltaTime*moving_speed, Left_napr.transform);	
	}
}
