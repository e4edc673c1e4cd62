/*
 * Shuts down a force field when a laser holds on this lock for half a second. It follows the same
 * polling pattern as the panel lock. Update starts one delayed check per contact, and the check
 * either opens the lock or rearms it. Opening adds 500 points with no targettouchflag check. It
 * also stops the field's particles, deactivates colliderFF and swaps the field's hum for the
 * shutdown sound.
 */
using UnityEngine;
using System.Collections;

public class LaserLockDisableGraviDef : MonoBehaviour {

public ParticleEmitter Emiter;
public LaserGunImproved Laser_Gun_Script;
bool LaserLockOpen = false;
bool LaserLockAnimationPlay = true;
public GameObject colliderFF;
public  ParticleEmitter ForceFieldEmitter;
public AudioSource Gravi_Def_OFF; 
public AudioSource Gravi_Def;
public AudioSource Laser_touch_lense_001;
public AudioSource Laser_touch_lense_002;
public AudioSource Laser_touch_lense_003;
public AudioSource Laser_Lock_Open;

	void Update () {
			if(Laser_Gun_Script.LaserLockEnable == true & LaserLockAnimationPlay == true) {
			Emiter.emit = true;
			StartCoroutine(LaserLockOpenCoroutine()); 
			// Cleared here and set again by the coroutine on both branches, which keeps
			// overlapping checks from starting.
			LaserLockAnimationPlay = false;
			if(!Laser_touch_lense_001.isPlaying & !Laser_touch_lense_002.isPlaying & !Laser_touch_lense_003.isPlaying & !LaserLockOpen == true) {SoundPlay();}
		}
	}
	
	IEnumerator LaserLockOpenCoroutine()
  	{
  
  		yield return new WaitForSeconds(0.5f);
			if(Laser_Gun_Script.LaserLockEnable == true & LaserLockOpen == false) {
						Global.TotalScore += 500;  		
					transform.root.animation.Play();
					LaserLockOpen = true;
					ForceFieldEmitter.emit = false;
						// Deactivating the collider object is what actually lets things pass
						// through the field.
						colliderFF.active = false;
					Laser_Lock_Open.Play();
			Gravi_Def.Stop();
			Gravi_Def_OFF.Play();
					LaserLockAnimationPlay = true;
  	 		}
			else {
				Emiter.emit = Laser_Gun_Script.LaserLockEnable;
				LaserLockAnimationPlay = true;
				}
  	}
	
	void SoundPlay() {
	int r = Random.Range(1, 4);
	if (r == 1) {Laser_touch_lense_001.Play();} else
	if (r == 2) {Laser_touch_lense_002.Play();} else
	if (r == 3) {Laser_touch_lense_003.Play();}
	}
}
