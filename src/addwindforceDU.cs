/*
 * Pushes every rigidbody inside this trigger upward each physics step, and doll parts add a point
 * per step until the target is touched.
 */
using UnityEngine;

public class addwindforceDU : MonoBehaviour {
	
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
			other.rigidbody.AddForce(Vector3.up*50);
    }
}
