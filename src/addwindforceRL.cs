/*
 * Pushes each rigidbody inside this trigger toward -x by AddForce every physics step, and doll
 * parts add a point per step until the target is touched.
 */
using UnityEngine;

public class addwindforceRL : MonoBehaviour {
	
	public float AddForce=50f;
	
	MainScript Main_Script;
	
	void Start () {
        Main_Script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}
	
	void Update () {
		
	}
	
	void OnTriggerStay (Collider other) {
		if(other.transform.root.tag=="Doll" && !Main_Script.targettouchflag){
    		Global.TotalScore++;
		}
        other.rigidbody.AddForce(Vector3.left*AddForce);
    }
}
