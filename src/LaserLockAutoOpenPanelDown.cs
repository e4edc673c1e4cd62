/*
 * Opens a panel once a laser has rested on this lock for half a second. Update watches the gun's
 * LaserLockEnable flag. On a hit it turns the emitter on, starts the delayed check and clears
 * LaserLockAnimationPlay, so only one check runs at a time. If the laser is still on after the
 * delay, the check opens the lock, scores, plays the animation and frees the panel's rigidbody for
 * FixedUpdate to push. Otherwise the emitter follows the flag and the lock is rearmed.
 */
using UnityEngine;
using System.Collections;

public class LaserLockAutoOpenPanelDown : MonoBehaviour {
public Transform open_panel;
public ParticleEmitter Emiter;
public LaserGunImproved Laser_Gun_Script;
bool LaserLockOpen = false;
bool LaserLockAnimationPlay = true;
public Vector3 ForceForOpen = Vector3.down;
private MainScript Main_Script;
public AudioSource Laser_touch_lense_001;
public AudioSource Laser_touch_lense_002;
public AudioSource Laser_touch_lense_003;
public AudioSource Laser_Lock_Open;

	void Awake () {
		Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
	}
	
	void Update () {
		if(Laser_Gun_Script.LaserLockEnable == true & LaserLockAnimationPlay == true) {
			Emiter.emit = true;
			StartCoroutine(LaserLockOpenCoroutine()); 
			LaserLockAnimationPlay = false;
			// A lens sound starts only if none of the three is already playing and the lock is
			// still closed.
			if(!Laser_touch_lense_001.isPlaying & !Laser_touch_lense_002.isPlaying & !Laser_touch_lense_003.isPlaying & !LaserLockOpen == true) {SoundPlay();}
			if(Main_Script.targettouchflag==false & LaserLockOpen == false) {						
				// These 200 points are added on every new contact round before the lock opens, so
				// aiming at it again scores again.
				Global.TotalScore += 200;
		}
		}
	}
	
	IEnumerator LaserLockOpenCoroutine() {
		yield return new WaitForSeconds(0.5f);
			// The flag is read again after the wait, so a laser that has left in the meantime does
			// not open the lock.
			if(Laser_Gun_Script.LaserLockEnable == true & LaserLockOpen == false) {
					if(Main_Script.targettouchflag==false) {						
						Global.TotalScore += 500;
					}
  			transform.root.animation.Play();
  			open_panel.rigidbody.isKinematic = false;
  			LaserLockOpen = true;
  			LaserLockAnimationPlay = true;
			Laser_Lock_Open.Play();
  	 		}
			else {
				Emiter.emit = Laser_Gun_Script.LaserLockEnable;
				LaserLockAnimationPlay = true;
				}
  	}
	
	void SoundPlay() {
	// The integer Random.Range excludes its upper bound, so r is 1, 2 or 3 and exactly one clip
	// plays.
	int r = Random.Range(1, 4);
	if (r == 1) {Laser_touch_lense_001.Play();} else
	if (r == 2) {Laser_touch_lense_002.Play();} else
	if (r == 3) {Laser_touch_lense_003.Play();}
	}
	
	void FixedUpdate() {
		// Runs every physics step once opened, so the panel is pushed with 20 times ForceForOpen
		// for as long as the component lives.
		if(LaserLockOpen) {open_panel.rigidbody.AddForce(ForceForOpen*20.0f);}
	}
}
