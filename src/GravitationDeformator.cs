/*
 * While a collider stays in this trigger, pulls its rigidbody toward the trigger's center with 35
 * times the offset, and each step adds a point for a Doll-tagged root unless MainScript's
 * targettouchflag is set.
 */
using UnityEngine;

public class GravitationDeformator : MonoBehaviour {
	MainScript Main_Script;
	
	// Use this for initialization
	void Start () {
		Main_Script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}
	
	void OnTriggerStay(Collider other){
		if (other.transform.root.tag == "Doll" & !Main_Script.targettouchflag){
		Global.TotalScore++; //add score
		}
		Vector3 DollSwirl = new Vector3(transform.position.x - other.transform.root.position.x, transform.position.y - other.transform.root.position.y, transform.position.z - other.transform.root.position.z);
		other.transform.rigidbody.AddForce(DollSwirl * 35);
	}
	
	void FixedUpdate () {
	
	}
}
