/*
 * Once LaserGunImproved_Script.LaunchRocket is true, Update adds 500 to the score, activates
 * Flame, sets rocketlaunhed and plays a random engine sound; FixedUpdate then makes the Rocket's
 * rigidbody non-kinematic and pushes it up on each physics step. Hitting a root tagged Button adds
 * 800, stops that engine sound, plays a random explosion, spawns the firework and destroys this
 * object.
 */
using UnityEngine;

public class RocketFromLaser : MonoBehaviour {
public GameObject  FireWorkPrefab;

public LaserGunImproved LaserGunImproved_Script;
public GameObject Flame;
public GameObject Rocket;

public bool rocketlaunhed;
public  AudioSource Rocket_001;
    public AudioSource Rocket_002;
    public AudioSource Rocket_003;
 /// <summary>
 /// Holds SoundPlay's pick so the collision can stop the same source; it is 0 before launch, so a
 /// hit at that point stops nothing.
 /// </summary>
 private int RandomSound;
   public AudioSource FireWork_Explosion_001;
    public AudioSource FireWork_Explosion_002;
    public AudioSource FireWork_Explosion_003;
void Start () {
	
	}

   void OnCollisionEnter(Collision collision)
   {
   
   		if (collision.transform.root.tag == "Button" )
			{
			
			Global.TotalScore += 800;
			
			    if (RandomSound == 1) Rocket_001. Stop ();
    if (RandomSound == 2) Rocket_002. Stop ();
    if (RandomSound == 3) Rocket_003. Stop ();
			SoundPlayFireWorkExplosion();		
				Instantiate(FireWorkPrefab, transform.position, Quaternion.identity);
				
				Destroy(gameObject);
			
			}
  
  }
  
  void SoundPlay()
{

  
   RandomSound = UnityEngine.Random.Range(1,4);
  if (RandomSound == 1) Rocket_001.Play();
    if (RandomSound == 2) Rocket_002.Play();
    if (RandomSound == 3) Rocket_003.Play();
}
void SoundPlayFireWorkExplosion()
{

  
  int RandomSound = UnityEngine.Random.Range(1,4);
  if (RandomSound == 1) FireWork_Explosion_001.Play();
    if (RandomSound == 2) FireWork_Explosion_002.Play();
    if (RandomSound == 3) FireWork_Explosion_003.Play();
}
void Update () {
	// This class never clears rocketlaunhed, so the 500 points and the engine sound happen once.
	if (LaserGunImproved_Script.LaunchRocket == true && !rocketlaunhed)
	{ Global.TotalScore += 500;
		Flame.SetActiveRecursively(true);
	   rocketlaunhed = true;
        SoundPlay();
	}
   
	}
   void FixedUpdate()
    {
    	if (rocketlaunhed)
    	{
    		Rocket.rigidbody.isKinematic = false;
    		Rocket.rigidbody. AddForce(Vector3.up * 50);
    		
    	
    	}
    }
}
