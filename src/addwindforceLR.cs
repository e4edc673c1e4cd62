/*
 * Pushes every rigidbody inside this trigger toward +x each physics step, and doll parts add a
 * point per step until the target is touched.
 */
using UnityEngine;

public class addwindforceLR : MonoBehaviour {
	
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
    	other.rigidbody.AddForce(Vector3.right*50);
    }
}
