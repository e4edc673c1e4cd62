/*
 * The camera follows the current ragdoll in x and y inside a fixed box and keeps its own z.
 */
using UnityEngine;

public class RagdollCamera : MonoBehaviour {
	
	MainScript Main_script;
	
	void Awake () {
		Main_script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}

	void Start () {
	}
	
	void Update () {
		if(Main_script.RagdollArray[0]!=null){
			Vector3 ragdollPosition=Main_script.RagdollArray[Main_script.ragdollcount].transform.position;
			// x stays within -30.79603 to 67 and y within -2.622036 to 35, so a ragdoll at (80,
			// 10) puts the camera at (67, 10).
			if(ragdollPosition.x>=67f){
				ragdollPosition.x=67f;
			}
			if(ragdollPosition.x<=-30.79603f){
				ragdollPosition.x=-30.79603f;
			}
			if(ragdollPosition.y>=35f){
				ragdollPosition.y=35f;
			}
			if(ragdollPosition.y<=-2.622036f){
				ragdollPosition.y=-2.622036f;
			}
			transform.position=new Vector3(ragdollPosition.x,ragdollPosition.y,transform.position.z);
		}
	}
}
