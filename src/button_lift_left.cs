/*
 * Moves the lift left and pairs with the right-hand button. A hit scores unless targettouchflag is
 * set, plays a click, sets move_panel and, if the right button is held, restores it. Update then
 * slides lift_panel along Left_napr's negative local z while the panel's x is at or right of that
 * marker. Once the panel passes the marker, or while the button is not active, Lift_Down is
 * stopped.
 */
using UnityEngine;

public class button_lift_left: MonoBehaviour {
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;
public AudioSource Lift_Down;
public Transform lift_panel;
public Transform Left_napr;
public bool move_panel;
public  bool LiftDownSoundPlay;
private button_lift_right BTNLFTRight;
public bool push_the_button = true;
private MainScript Main_Script;

void Awake()
{
	// The right-hand partner is looked up by exact scene path at Awake.
	BTNLFTRight=(GameObject.Find("pannel_with_button_up_down_anim_Right/button")).GetComponent<button_lift_right>();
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
    	if(BTNLFTRight.push_the_button == false) 
    		{
    		BTNLFTRight.transform.root.animation.Play("Up");
    		BTNLFTRight.move_panel = false;
    		BTNLFTRight.push_the_button = true;
    		// Resetting LiftUpSoundPlay lets the partner replay its movement sound on its next
    		// press.
    		BTNLFTRight.LiftUpSoundPlay = false;
    		}
  		}
		// Outside the press check, so the sound can start on any contact, but only once until the
		// partner clears the flag.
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
		Button_003.Play();}
	}  
  
  void Update () {
		if (move_panel == true & lift_panel.transform.position.x >= Left_napr.transform.position.x)
		{lift_panel.transform.Translate (0 ,0, -Time.deltaTime*5.0f, Left_napr.transform);
		} else {Lift_Down.Stop();}
}
}
