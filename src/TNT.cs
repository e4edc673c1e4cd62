/*
 * Explodes on its first collision with anything whose root is tagged "Doll": spawns the explosion
 * prefab here, destroys itself, and plays one of three sounds at random.
 */
using UnityEngine;

public class TNT : MonoBehaviour {

	public Transform explosionPrefab ;
	bool boomflag ;

	public AudioSource TNT_001 ;
	public AudioSource TNT_002 ;
	public AudioSource TNT_003 ;

	void Update ()
	{

	}

	void OnCollisionEnter ( Collision collision  )
	{
		if(collision.transform.root.tag == "Doll" && !boomflag)
		{
			// Destroy takes effect after the frame ends, so this flag stops further collisions in
			// the same frame from spawning more explosions.
			boomflag = true ;
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
			SoundPlay () ;
		}

	}

	void SoundPlay ( ) {
		// The integer Range excludes its maximum, so this yields 1, 2 or 3.
		int RandomNum = Random.Range (1,4) ;
		if(RandomNum == 1 )
		{
			TNT_001.Play() ;
		}
		if(RandomNum == 2 )
		{
			TNT_002.Play() ;
		}
		if(RandomNum == 3 )
		{
			TNT_003.Play() ;
		}
	}
}
