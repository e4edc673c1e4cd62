/*
 * Adds points to Global.TotalScore when the head collides with tagged objects, judged by the
 * root's tag, and adds nothing once MainScript.targettouchflag is set. Target, Pushka,
 * SecondPushka, SpringUp, woodshesternya and MirrorScore pay once each. PortalIn, PortalOut and
 * TNT pay on every contact.
 */
using UnityEngine;

public class HeadScore : MonoBehaviour {
	
	MainScript Main_Script;
	
	/// <summary>
	/// These flags are never reset, so each once-only tag pays the head only once for the lifetime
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
			// Head values are 1000 for the target, 300 per portal or spring, 100 per Pushka tag,
			// 500 for TNT and 25 for woodshesternya or mirror.
			Global.TotalScore+=1000;
			hitontarget=true;
		}
		if(collision.transform.root.tag=="PortalIn" && !Main_Script.targettouchflag){
    		Global.TotalScore+=300;
		}
		if(collision.transform.root.tag=="PortalOut" && !Main_Script.targettouchflag){
    		Global.TotalScore+=300;
		}
		if(collision.transform.root.tag=="Pushka" && !hitonpushka && !Main_Script.targettouchflag){
			Global.TotalScore+=100;
			hitonpushka=true;
		}
		if(collision.transform.root.tag=="SecondPushka" && !hitonSecondpushka && !Main_Script.targettouchflag){
			Global.TotalScore+=100;
			hitonSecondpushka=true;
		}
		if(collision.transform.root.tag=="SpringUp" && !hitonSpringUp && !Main_Script.targettouchflag){
			Global.TotalScore+=300;
			 hitonSpringUp=true;
		}
		if(collision.transform.root.tag=="TNT" && !Main_Script.targettouchflag){
    		Global.TotalScore+=500;
		}
		if(collision.transform.root.tag=="woodshesternya" && !hitonWoodshesternya && !Main_Script.targettouchflag){
			Global.TotalScore+=25;
			hitonWoodshesternya=true;
		}
		if(collision.transform.root.tag=="MirrorScore" && !hitonMirror && !Main_Script.targettouchflag){
			Global.TotalScore+=25;
			hitonMirror=true;
		}
	}
	
	void Update () {
	}
}
