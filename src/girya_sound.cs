/*
 * The first time this object hits something tagged katapulta, it plays one of three wood-hit
 * sounds that it finds by name at start.
 */
using UnityEngine;

public class girya_sound : MonoBehaviour {
	public AudioSource WoodHit_001;
	public AudioSource WoodHit_002;
	public AudioSource WoodHit_003;
	
	bool SoundPlayFlag;
	// Use this for initialization
	void Start () {

   		WoodHit_001 = GameObject.Find ("SFX_WoodHit_001").GetComponent<AudioSource>();
   		WoodHit_002 = GameObject.Find ("SFX_WoodHit_002").GetComponent<AudioSource>();
   		WoodHit_003 = GameObject.Find ("SFX_WoodHit_003").GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter (Collision collision) {
		// The tag is checked on the hit object itself, not its root, and SoundPlayFlag keeps later
		// hits silent.
		if (collision.gameObject.tag=="katapulta" && !SoundPlayFlag ){
			SoundPlayFlag=true;
			SoundPlay();  	
		}
	}
	
	void SoundPlay(){
	        // Integer Random.Range excludes 4, so exactly one of the three sounds plays.
	        int whatSound=Random.Range(1,4);
	        if(whatSound==1){
	            WoodHit_001.Play();
	        }
	        if(whatSound==2){
	           WoodHit_002.Play();
	        }
	        if(whatSound==3){
	            WoodHit_003.Play();
	        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
