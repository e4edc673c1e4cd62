/*
 * Temporarily shuts down a force field when the button is hit. A hit scores, plays a click, swaps
 * the hum for the shutdown sound, and hides both the field's particles and its collider. After
 * three seconds ForceFieldOnCoroutine raises the button and restores the field. push_the_button
 * blocks new hits until that restore, so presses during the shutdown are ignored.
 */
using UnityEngine;
using System.Collections;

public class button_ShutDownGraviDef: MonoBehaviour {

public GameObject colliderFF;
public ParticleEmitter ForceFieldEmitter;
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;
public AudioSource Gravi_Def;
public AudioSource Gravi_Def_ON;
public AudioSource Gravi_Def_OFF;
private MainScript Main_Script;
public bool push_the_button = true;

void Awake () {
    Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
}

void OnCollisionEnter(Collision collision) {
		if (push_the_button == true){	
				if(Main_Script.targettouchflag==false) {						
					Global.TotalScore += 500;
					}
    	SoundPlay();
		Gravi_Def.Stop();
		Gravi_Def_OFF.Play();
    	transform.root.animation.Play();
    	ForceFieldEmitter.emit = false;
    	colliderFF.active = false;
    	// Blocks further presses until ForceFieldOnCoroutine sets it back after three seconds.
    	push_the_button = false; //заставит кнопку работать только в одну сторону
    	StartCoroutine(ForceFieldOnCoroutine());

  }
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
	
 IEnumerator ForceFieldOnCoroutine()
  {

      yield return new WaitForSeconds(3);
  transform.root.animation.Play("Up");
		Gravi_Def_ON.Play();
			// Starts the hum loop 1.38 s later, so it follows the power-on sound rather than
			// overlapping it.
			StartCoroutine(GravidefPlayCoroutine());

		ForceFieldEmitter.emit = true;
  colliderFF.active = true;
    push_the_button = true;
  }
  
    IEnumerator GravidefPlayCoroutine()
  {

      yield return new WaitForSeconds(1.38f);
  Gravi_Def.Play();
  }
  
void Update () {

	}

}
