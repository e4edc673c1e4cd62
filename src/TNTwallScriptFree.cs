/*
 * Explosive crate that looks up the wall and three TNT sound sources by name at start. The first
 * doll hit makes it explode one frame later: it spawns explosionPrefab, plays a random sound,
 * destroys itself and adds 400 points. If its trigger overlaps an object whose root is tagged wall
 * at the moment of the hit, it first sets wallscript.addbody and removes the wall's BoxCollider.
 */
using UnityEngine;
using System.Collections;

public class TNTwallScriptFree : MonoBehaviour {

    public Transform explosionPrefab;
    wallScript wallscript;
    bool IamNearWall;
    bool boomflag;
    BoxCollider wallcollider;
    
    public AudioSource TNT_001;
    public AudioSource TNT_002;
    public AudioSource TNT_003;
    
    void Start () {
        wallscript = GameObject.Find("wall").GetComponent<wallScript>();
        wallcollider = GameObject.Find("wall").GetComponent<BoxCollider>();
       	// These lookups overwrite any sound sources assigned in the inspector.
       	TNT_001 = GameObject.Find ("SFX_TNT_001").GetComponent<AudioSource>();
       	TNT_002 = GameObject.Find ("SFX_TNT_002").GetComponent<AudioSource>();
       	TNT_003 = GameObject.Find ("SFX_TNT_003").GetComponent<AudioSource>();
    }
	

	void Update () {
	
	}
	void OnCollisionEnter (Collision collision) {
		if(collision.transform.root.tag == "Doll" && IamNearWall==true && !boomflag)
		{
			boomflag = true;
    		wallscript.addbody = true;
    		Destroy(wallcollider);
    		StartCoroutine(TouchBoomCoroutine());
    	}
    	else{
    		if(collision.transform.root.tag == "Doll" && !boomflag)
    		{
    		boomflag = true;
    		StartCoroutine(TouchBoomCoroutine());
    		}
    		
    		
    	}
	}
	
	void OnTriggerStay (Collider other) {
		if(other.transform.root.tag == "wall")
		{
    		IamNearWall=true;
    	}
    }
    /// <summary>
    /// Leaving the wall area clears the flag, so a later hit skips the wall changes.
    /// </summary>
    void OnTriggerExit(Collider other) {
		if(other.transform.root.tag == "wall")
		{
    		IamNearWall=false;
    	}
    }
    
    private void SoundPlay(){
        int whatSound=Random.Range(1,4);
        if(whatSound==1){
            TNT_001.Play();
        }
        if(whatSound==2){
           TNT_002.Play();
        }
        if(whatSound==3){
            TNT_003.Play();
        }
    }
    IEnumerator TouchBoomCoroutine()
    {
        yield return 0;
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        SoundPlay();
        Destroy(gameObject);
        Global.TotalScore+=400;
    }
}
