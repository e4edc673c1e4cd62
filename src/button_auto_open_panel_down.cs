/*
 * Releases a one-shot panel when the button is first hit. The hit adds 500 points, plays the
 * button animation and a random click, and makes the panel's rigidbody non-kinematic. While that
 * animation plays, FixedUpdate pushes the panel with 20 times ForceForOpen.
 */
using UnityEngine;

public class button_auto_open_panel_down: MonoBehaviour {
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;

public Transform open_panel;
bool push_the_button = true;
public Vector3 ForceForOpen = Vector3.down; // направление результирующей силы


void OnCollisionEnter(Collision collision) {
	if (push_the_button == true){	
			Global.TotalScore += 500;		
    		transform.root.animation.Play();
    		SoundPlay();
    	open_panel.rigidbody.isKinematic = false;	
    	push_the_button = false; //заставит кнопку работать только в одну сторону
  }
 }

void Update () {
	}
 	void FixedUpdate() {
	// The push lasts only as long as the button's animation plays, then the panel moves under
	// physics alone.
	if(transform.root.animation.isPlaying)open_panel.rigidbody.AddForce(ForceForOpen*20.0f); // Добавление силы к панели
	}
	
	void SoundPlay() {
	int r = Random.Range(1, 4);
	if (r == 1) {
		Button_001.Play();
	} else
	if (r == 2) {
		Button_002.Play();
	} else
	if (r == 3) {
		Button_003.Play();
	}
	}
}
