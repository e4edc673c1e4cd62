/*
 * Ignites Rocket once something whose root is tagged Rocket enters this trigger. It plays a random
 * launch sound and activates Flame with its children. From then on, every physics step makes
 * Rocket non-kinematic and pushes it toward +x with force 50.
 */
using UnityEngine;

public class BurnRocket_right : MonoBehaviour {
	
	public GameObject Flame;
	public GameObject Rocket;

 	public bool rocketlaunhed;	

 	public AudioSource Rocket_001;
    public AudioSource Rocket_002;
    public AudioSource Rocket_003;

    public int RandomSound;

	void Start () {
			
	}
	
	void OnTriggerEnter (Collider other) {
		if((other.transform.root.tag=="Rocket") && !rocketlaunhed){
			SoundPlay();
    		Flame.SetActiveRecursively(true);
    		rocketlaunhed=true;
		}
	}
    
    private void SoundPlay(){
        RandomSound=Random.Range(1,4);
        if(RandomSound==1){
            Rocket_001.Play();
        }
        if(RandomSound==2){
            Rocket_002.Play();
        }
        if(RandomSound==3){
            Rocket_003.Play();
        }
    }	
	
	void FixedUpdate (){
		
		if(rocketlaunhed==true){
			Rocket.rigidbody.isKinematic=false;
			Rocket.rigidbody.AddForce (Vector3.right* 50);
			
		}

		
	}
}
