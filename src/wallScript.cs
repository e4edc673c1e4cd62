/*
 * The first trigger entry by a "girya" object or a "Rocket" root adds 1000 to Global.TotalScore
 * and plays a crash sound. It also sets addbody, and the next Update gives the bricks mass-10
 * Rigidbodies so they fall loose.
 */
using System;
using UnityEngine;

public class wallScript : MonoBehaviour
{
    private GameObject[] brickArray;
    public bool addbody = false;
    private bool touchflag = false;
	public AudioSource Wall_Crash_001;
	public AudioSource Wall_Crash_002;
	public AudioSource Wall_Crash_003;

    // Use this for initialization
    void Start()
    {
        brickArray = GameObject.FindGameObjectsWithTag("brick");
    }

    void OnTriggerEnter(Collider other)
    {
        // && binds tighter than ||, so each tag test is paired with !touchflag.
        if (other.gameObject.tag == "girya" && !touchflag || other.transform.root.tag == "Rocket" && !touchflag)
        {
            Global.TotalScore += 1000;
            SoundPlay();
            addbody = true;
            touchflag = true;
        }
    }
	
	public void SoundPlay(){
		int RandomInt=UnityEngine.Random.Range(1,4);
		if(RandomInt==1){
		Wall_Crash_001.Play();
		}
		if(RandomInt==2){
		Wall_Crash_002.Play();
		}
		if(RandomInt==3){
		Wall_Crash_003.Play();
		}
    }
    // Update is called once per frame
    void Update()
    {
        if (addbody)
        {
            addbody = false;
            // Needs at least 12 "brick"-tagged objects found in Start. Indices 0 to 11 are taken
            // from every brick in the scene.
            for (int i = 0; i <= 11; i++)
            {
                brickArray[i].AddComponent<Rigidbody>();
                brickArray[i].rigidbody.mass = 10;
            }
        }
    }
}
