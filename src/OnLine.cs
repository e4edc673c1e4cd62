/*
 * Pins z to -13.89363 each frame, so the object moves only in that x-y plane.
 */
using UnityEngine;

public class OnLine : MonoBehaviour {
	
	
	void Start () {
	}
	
	void Update () {
		if(transform.position.z!=-13.89363f){
			transform.position=new Vector3(transform.position.x,transform.position.y,-13.89363f);
		}
	}
}
