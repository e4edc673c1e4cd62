/*
 * Each frame rotates this object only about z, to 1.6 times the z angle of fourthpushka/stvol's
 * fourthpushkascript; x and y are zeroed, so 200° becomes 320°.
 */
using UnityEngine;

public class shesternya_04sp : MonoBehaviour {
	private Pushka_script  PushkaScript;
	private float target_rotation;
	Quaternion transformrotation;
	void Start () {

        PushkaScript = GameObject.Find("fourthpushka/stvol").GetComponent<fourthpushkascript>();
		
	
	}
	
	void Update () {
		transformrotation = transform.rotation;
        target_rotation = PushkaScript.transform.rotation.eulerAngles.z * 1.6f;
        transformrotation.eulerAngles = new Vector3(0, 0, target_rotation);
		transform.rotation = transformrotation;
	}
}
