/*
 * Triggers an explosion wall once. The first hit scores 500, plays a click and the button
 * animation, and sets push_the_button on the TNTwallScript found by object name in Start.
 */
using UnityEngine;

public class button_explosion: MonoBehaviour {
	public AudioSource Button_001;
	public AudioSource Button_002;
	public AudioSource Button_003;

	private TNTwallScript TNTwallscript;
	private bool button_pushed = false;

	void Start () {
		TNTwallscript=(GameObject.Find("tntwallprefab")).GetComponent<TNTwallScript>();
	}

	void OnCollisionEnter(Collision collision) {
		if (button_pushed == false){
			Global.TotalScore += 500;	
			SoundPlay();
			button_pushed = true;
			// Only raises the wall script's flag, and the explosion itself happens in that script.
			TNTwallscript.push_the_button = true;
			transform.root.animation.Play();
	}
	}
		
	void SoundPlay() {
		int r = Random.Range(1, 4);
		if (r == 1) {Button_001.Play();} else
		if (r == 2) {Button_002.Play();} else
		if (r == 3) {Button_003.Play();}
	}
	
	void Update () {
	}
}
