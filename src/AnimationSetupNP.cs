/*
 * Before the first frame, sets the "Take 001" animation to start at 16.701 seconds.
 */
using UnityEngine;

public class AnimationSetupNP : MonoBehaviour {
	
	void Awake () {
		animation["Take 001"].time=16.701f;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
