/*
 * Adds one point for each physics step that a Doll-tagged object stays in contact with this panel,
 * but only while targettouchflag is false.
 */
using UnityEngine;

public class LiftPanelScore : MonoBehaviour {

private MainScript Main_Script;	
	void Start () {
	
		Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
		}

	void OnCollisionStay(Collision collision) {
		if (collision.transform.root.tag=="Doll" && Main_Script.targettouchflag==false) {
			Global.TotalScore++;
			
		}
	}

	void Update () {
	
	}
}
