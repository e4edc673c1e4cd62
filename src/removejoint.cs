/*
 * Once the object named targetrb has been hit, its Targetrbscript touchflag turns false, and every
 * frame after that this object's CharacterJoint is destroyed.
 */
using UnityEngine;

public class removejoint : MonoBehaviour {
private Targetrbscript Targetrbscript;
// Use this for initialization
	void Start () {
		Targetrbscript=GameObject.Find("targetrb").GetComponent<Targetrbscript>();
	}
	
	// Update is called once per frame
	void Update () {
if (Targetrbscript.touchflag==false){
Destroy(GetComponent<CharacterJoint>());
}
	}
}
