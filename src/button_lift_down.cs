/*
 * Starts the lift moving down and releases the paired up button. A hit that is not blocked scores,
 * animates and sets move_panel. If the up button is still held, this one pops it back up, stops
 * its movement and clears its sound flag. Update then lowers lift_panel along Lower_napr's local z
 * until the panel's y drops below that marker.
 */
using UnityEngine;

public class button_lift_down: MonoBehaviour {
	public AudioSource Button_001;
	public AudioSource Button_002;
	public AudioSource Button_003;
	public AudioSource Lift_Down;
	public Transform lift_panel;
	public Transform Lower_napr;
	public bool move_panel;
	private button_lift_up BTNLFTUP;
	public bool push_the_button = true;
	public bool LiftDownSoundPlay;
	private MainScript Main_Script;

	void Awake () {
		// The partner is found by a fixed scene path, so renaming that object breaks the lookup.
		BTNLFTUP=(GameObject.Find("pannel_with_button_up_down_anim_Up/button")).GetComponent<button_lift_up>();
	    Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
	}
	


	void OnCollisionEnter(Collision collision) {
		if (push_the_button == true){
			if(Main_Script.targettouchflag==false) {						
				Global.TotalScore += 500;
			}
    		transform.root.animation.Play();
			SoundPlay();
    	move_panel = true;
    	push_the_button = false; //заставит кнопку работать только в одну сторону
    	if(BTNLFTUP.push_the_button == false) 
    		{
    		BTNLFTUP.transform.root.animation.Play("Up");
    		BTNLFTUP.move_panel = false;
    		BTNLFTUP.push_the_button = true;
    		// Clearing the partner's sound flag lets its lift sound play again on its next press.
    		BTNLFTUP.LiftUpSoundPlay = false;
    		}
  		}
		// Sits outside the press check, so any contact can start the sound, but only once until
		// the up button clears the flag.
		if (LiftDownSoundPlay == false) {LiftDownSoundPlay = true; Lift_Down.Play();}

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
  
  
  void Update () {
		if (move_panel == true & lift_panel.transform.position.y >= Lower_napr.transform.position.y)
		{
			lift_panel.transform.Translate (0 ,0, Time.deltaTime*5.0f, Lower_napr.transform);
			} else {Lift_Down.Stop();}
}
}
