/*
 * Pushes the root rigidbody of each overlapping collider toward +x every physics step, and doll
 * parts add a point per step until the target is touched.
 */
using UnityEngine;

public class addwindforceLR_Root_Rigidbody : MonoBehaviour {
	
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
    	other.transform.root.rigidbody.AddForce (Vector3.right * 50);
    }
}
