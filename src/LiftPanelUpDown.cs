/*
 * Moves lift_panel up and down between Lower_napr and Upper_napr. At each end, comparing world y
 * against the marker flips the direction flags.
 */
using UnityEngine;

public class LiftPanelUpDown : MonoBehaviour {

public Transform lift_panel;
public Transform Upper_napr;
public Transform Lower_napr;
bool move_down;
bool move_up = true;
public float moving_speed = 5.0f;



	void Start () {
	}
	
	void Update () {
		if(lift_panel.transform.position.y >= Upper_napr.transform.position.y) { move_up = false; move_down = true;}
	// The step is negative z in Upper_napr's local space, so that marker's orientation decides
	// which way "up" really goes.
	if(move_up)lift_panel.transform.Translate (0 ,0, -Time.deltaTime*moving_speed, Upper_napr.transform);
		
		if(lift_panel.transform.position.y <= Lower_napr.transform.position.y) { move_up = true; move_down = false;}
	// Uses Lower_napr's local z, so the two markers need opposite-facing axes for the panel to
	// reverse.
	if(move_down)lift_panel.transform.Translate (0 ,0, Time.deltaTime*moving_speed, Lower_napr.transform);
	}
}
