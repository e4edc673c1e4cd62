/*
 * On its first collision, plays the root object's animation and hands the panel over to physics.
 */
using UnityEngine;

public class button_open_panel: MonoBehaviour {

public Transform open_panel;
bool push_the_button = true;

void OnCollisionEnter(Collision collision) {
	if (push_the_button == true){	
    	transform.root.animation.Play();
    	// Turning off kinematic lets physics move the panel.
    	open_panel.rigidbody.isKinematic = false;	
    	push_the_button = false; //заставит кнопку работать только в одну сторону
  }
 }

void Update () {

	}
}
