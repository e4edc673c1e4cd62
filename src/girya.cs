/*
 * Records the first collision with an object tagged brick in addscoreflag, which then stays set.
 */
using UnityEngine;

public class girya : MonoBehaviour {
	bool addscoreflag;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag=="brick" && !addscoreflag){
			addscoreflag=true;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
