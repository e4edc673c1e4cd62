/*
 * Passes scaled elapsed time to the material's _Timer property every frame.
 */
using UnityEngine;

public class TimeToShader : MonoBehaviour {

	public float timeScale = 1f;

	void Awake () { }
	
	void Update () {
			renderer.material.SetFloat("_Timer", Time.time * timeScale);
		}
}
