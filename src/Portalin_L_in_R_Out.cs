/*
 * Teleports anything that hits this portal with a contact normal of exactly +x to a matching point
 * at OtherPortal, then plays one random portal sound.
 */
using UnityEngine;

public class Portalin_L_in_R_Out : MonoBehaviour {
		
	public GameObject OtherPortal;
    public float TeleportOffset;
    private Vector3 relPoint;
    private Vector3 teleportpoint;

    public AudioSource Portal_001;
    public AudioSource Portal_002;
    public AudioSource Portal_003;

	void OnCollisionEnter (Collision collision) {
		if(collision.contacts[0].normal==new Vector3(1.0f,0,0)){
            relPoint = transform.InverseTransformPoint(collision.contacts[0].point);
            relPoint.z = 0;
            // Local x becomes |x| times TeleportOffset, so a hit at (-0.3, 0.5) with offset 4
            // lands at (1.2, 0.5) in OtherPortal's space.
            relPoint.x = Mathf.Abs(relPoint.x) * TeleportOffset;
            teleportpoint = OtherPortal.transform.TransformPoint(relPoint);
            // Moving the root carries the whole ragdoll, not only the limb that touched.
            collision.transform.root.position = teleportpoint;
            SoundPlay();
        }
    }

    private void SoundPlay(){
        int whatSound=Random.Range(1,4);
        Portal_001.Stop();
        Portal_002.Stop();
        Portal_003.Stop();
        if(whatSound==1){
            Portal_001.Play();
        }
        if(whatSound==2){
            Portal_002.Play();
        }
        if(whatSound==3){
            Portal_003.Play();
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
