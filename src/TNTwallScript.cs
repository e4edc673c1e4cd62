/*
 * Explosive crate tied to the object named "wall". It blows up once, when push_the_button is set
 * or when a doll touches it, whichever comes first. Both paths set wallscript.addbody, wait one
 * frame, spawn explosionPrefab at the crate, destroy it, add 400 points and play a random TNT
 * sound together with the wall's sound.
 */
using UnityEngine;
using System.Collections;

public class TNTwallScript : MonoBehaviour {

    public Transform explosionPrefab;
    wallScript wallscript;

    public bool push_the_button;
    private bool boomflag = false;

    public AudioSource TNT_001;
    public AudioSource TNT_002;
    public AudioSource TNT_003;

    void Start()
    {
        wallscript = GameObject.Find("wall").GetComponent<wallScript>();
    }

    void Update()
    {
        if (push_the_button == true && !boomflag)
        {
            boomflag = true;
            SoundPlay();
            wallscript.SoundPlay();
            StartCoroutine(Makeaboom());
            // boomflag lets one press or one doll touch, whichever comes first, give the only
            // explosion.
            push_the_button=false;
        }

    }

    IEnumerator Makeaboom()
    {
        wallscript.addbody = true;
        yield return 0;
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        // Destroy takes effect at the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        Global.TotalScore+=400;
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.root.tag == "Doll" && !boomflag)
        {
            boomflag = true;
            wallscript.addbody = true;
            StartCoroutine(TouchBoomCoroutine());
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
        Destroy(gameObject);
        SoundPlay();
        wallscript.SoundPlay();
        Global.TotalScore+=400;
        
    }

}
