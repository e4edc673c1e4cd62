/*
 * Adds points to Global.TotalScore when this elbow collides with tagged objects, judged by the
 * root's tag, and adds nothing once MainScript.targettouchflag is set. Target, Pushka,
 * SecondPushka, SpringUp, woodshesternya and MirrorScore pay once each. PortalIn, PortalOut and
 * TNT pay on every contact.
 */
using UnityEngine;

public class ElbowScore : MonoBehaviour {
	
	MainScript Main_Script;
	
	/// <summary>
	/// These flags are never reset, so each once-only tag pays this limb only once for the lifetime
	/// of the object.
	/// </summary>
	bool hitontarget;
	bool hitonpushka;
	bool hitonSecondpushka;
	bool hitonSpringUp;
	bool hitonWoodshesternya;
	bool hitonMirror;

	void Start () {
   		Main_Script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.transform.root.tag=="Target" && !hitontarget && !Main_Script.targettouchflag){
			// Elbow values are 500 for the target, 150 per portal or spring, 50 per Pushka tag,
			// 250 for TNT and 10 for woodshesternya or mirror.
			Global.TotalScore+=500;
			hitontarget=true;
		}
		if(collision.transform.root.tag=="PortalIn" && !Main_Script.targettouchflag){
    		Global.TotalScore+=150;
		}
		if(collision.transform.root.tag=="PortalOut" && !Main_Script.targettouchflag){
    		Global.TotalScore+=150;
		}
		if(collision.transform.root.tag=="Pushka" && !hitonpushka && !Main_Script.targettouchflag){
			Global.TotalScore+=50;
			hitonpushka=true;
		}
		if(collision.transform.root.tag=="SecondPushka" && !hitonSecondpushka && !Main_Script.targettouchflag){
			Global.TotalScore+=50;
			hitonSecondpushka=true;
		}
		if(collision.transform.root.tag=="SpringUp" && !hitonSpringUp && !Main_Script.targettouchflag){
			Global.TotalScore+=150;
			 hitonSpringUp=true;
		}
		if(collision.transform.root.tag=="TNT" && !Main_Script.targettouchflag){
    		Global.TotalScore+=250;
		}
		if(collision.transform.root.tag=="woodshesternya" && !hitonWoodshesternya && !Main_Script.targettouchflag){
			Global.TotalScore+=10;
			hitonWoodshesternya=true;
		}
		if(collision.transform.root.tag=="MirrorScore" && !hitonMirror && !Main_Script.targettouchflag){
			Global.TotalScore+=10;
			hitonMirror=true;
		}
	}
		
	void Update () {
	}
}
