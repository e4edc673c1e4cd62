/*
 * Runs a flame burner for BurningTime seconds per press. A hit may score, plays a click and a
 * random burner sound, activates FlameAndCollider and turns on both core emitters.
 * BurnerOffCoroutine later reverses every one of these and rearms the button. While the burner is
 * lit, push_the_button stays false, so hits do nothing.
 */
using UnityEngine;
using System.Collections;

public class button_burner: MonoBehaviour {
 
public GameObject FlameAndCollider;
public ParticleEmitter LeftCore,RightCore;
public float BurningTime = 2.0f;
public bool push_the_button = true;
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;
public AudioSource Burner_001;
public AudioSource Burner_002;
public AudioSource Burner_003;
private MainScript Main_Script;

void Awake () {
		Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
}

	void OnCollisionEnter(Collision collision) {
		if (push_the_button == true){
			if(Main_Script.targettouchflag==false) {						
				Global.TotalScore += 500;
			}
			SoundPlay();
			BurnerSoundPlay();
			// Activates the flame object and all its children, including whatever collider does
			// the burning.
			FlameAndCollider.SetActiveRecursively(true);
    		transform.root.animation.Play();
    		LeftCore.emit = true;
    		RightCore.emit = true;
    		push_the_button = false; //заставит кнопку работать только в одну сторону
    		StartCoroutine(BurnerOffCoroutine());
		}
	}
	
	void BurnerSoundPlay() {
	int r = Random.Range(1, 4);
	if (r == 1) {
		Burner_001.Play();
	} else
	if (r == 2) {
		Burner_002.Play();
	} else
	if (r == 3) {
		Burner_003.Play();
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
	
	IEnumerator BurnerOffCoroutine()
  	{
      // With the default 2.0, the flame stays on for two seconds before the button pops up again.
      yield return new WaitForSeconds(BurningTime);
  			transform.root.animation.Play("Up");
  			LeftCore.emit = false;
    		RightCore.emit = false;
  			FlameAndCollider.SetActiveRecursively(false);
  
    		push_the_button = true;
  	}
  
void Update () {
	}

}
