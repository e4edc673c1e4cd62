/*
 * Moves the lift right and is the counterpart of the left button. A press that gets through
 * scores, clicks, sets move_panel and releases the left button if it is held, clearing its
 * movement and sound flag. Update advances lift_panel along Right_napr's local z until the panel's
 * x exceeds the marker. From then on, and while idle, it stops Lift_Up.
 */
using UnityEngine;

public class button_lift_right: MonoBehaviour {
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;
public AudioSource Lift_Up;
public Transform lift_panel;
public Transform Right_napr;
public bool move_panel;
private button_lift_left BTNLFTLeft;
public  bool LiftUpSoundPlay;
public bool push_the_button = true;
private MainScript Main_Script;
void Awake()
{
	// Found by exact scene path, so the left button's hierarchy name must match.
	BTNLFTLeft=(GameObject.Find("pannel_with_button_up_down_anim_Left/button")).GetComponent<button_lift_left>();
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
    	if(BTNLFTLeft.push_the_button == false) 
    		{
    		BTNLFTLeft.transform.root.animation.Play("Up");
    		BTNLFTLeft.move_panel = false;
    		BTNLFTLeft.push_the_button = true;
    		// Clears the left button's sound flag so its sound can play again later.
    		BTNLFTLeft.LiftDownSoundPlay = false;
    		}
  		}
  		// Guarded only by LiftUpSoundPlay, so repeated contacts do not restart the sound.
  		if (LiftUpSoundPlay == false) {LiftUpSoundPlay = true; Lift_Up.Play();}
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
  
  /// <summary>
  /// Example: if the marker is at x=10 and the panel at 9.9, it still moves this frame and stops
  /// once x is above 10.
  /// </summary>
  void Update () {
		if (move_panel == true & lift_panel.transform.position.x <= Right_napr.transform.position.x)
		{lift_panel.transform.Translate (0 ,0, Time.deltaTime*5.0f, Right_napr.transform);
		} else {Lift_Up.Stop();}
}
}
