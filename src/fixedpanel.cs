/*
 * Holds the object at its starting position by writing it back every frame.
 */
using UnityEngine;

public class fixedpanel : MonoBehaviour {
	private Vector3 myPosition;

	// Use this for initialization
	void Start () {
		myPosition=transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position=myPosition;
	}
}
