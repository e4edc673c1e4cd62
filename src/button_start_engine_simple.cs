/*
 * On its first collision, adds 500 to the global score, plays the root and propeller animations,
 * emits particles and activates the force collider object.
 */
using UnityEngine;

public class button_start_engine_simple: MonoBehaviour {

public Transform propellerAnim;
public ParticleEmitter propellerEmiter;
public GameObject addforcecollider;
/// <summary>
/// Cleared on the first hit, so the score is only added once.
/// </summary>
bool push_the_button = true;

	void OnCollisionEnter(Collision collision) {
	
		if (push_the_button == true){	
			Global.TotalScore += 500;
    		transform.root.animation.Play();
			propellerAnim.animation.Play();
			propellerEmiter.emit = true;
			addforcecollider.active = true;
    	push_the_button = false; //заставит кнопку работать только в одну сторону
  }
 }

void Update() {
	}
}
