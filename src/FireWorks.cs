/*
 * Destroys its game object two seconds after Start; Update does nothing.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour {

	void Start () {
        Destroy(gameObject,2);
	}
	
	void Update () {
	
	}
}
