/*
 * Before the first frame, sets the "Take 001" animation to start at 8.218 seconds.
 */
using UnityEngine;

public class AnimationSetup : MonoBehaviour {
	
	void Awake () {
		animation["Take 001"].time=8.218f;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
