/*
 * On hitting a root tagged Button, adds 800 to Global.TotalScore, stops the BurnRocket_up sound
 * selected by that script's RandomSound, plays a random explosion, spawns FireWorkPrefab here,
 * clears that script's rocketlaunhed flag and destroys itself.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
    public GameObject FireWorkPrefab;
	public BurnRocket_up Burn_Rocket_Script;
	
		  public AudioSource FireWork_Explosion_001;
    public AudioSource FireWork_Explosion_002;
    public AudioSource FireWork_Explosion_003;
	void Start () {
	
	}
   void OnCollisionEnter(Collision collision)
   {
     		if (collision.transform.root.tag == "Button"  )
			{
				  Global.TotalScore += 800;
				
				   // Matching the burn script's index stops only the one source it points to, not
				   // all three.
				   if (Burn_Rocket_Script.RandomSound == 1) Burn_Rocket_Script.Rocket_001. Stop ();
    if (Burn_Rocket_Script.RandomSound == 2) Burn_Rocket_Script.Rocket_002. Stop ();
    if (Burn_Rocket_Script.RandomSound == 3) Burn_Rocket_Script.Rocket_003. Stop ();
    
    SoundPlay();
				
				Instantiate(FireWorkPrefab, transform.position, Quaternion.identity);
				Burn_Rocket_Script.rocketlaunhed = false;
				Destroy(gameObject);
			
			}
  
  }
   void SoundPlay()
{
  
  // Range(1,4) yields 1, 2 or 3, so exactly one explosion source plays.
  int RandomSound = UnityEngine.Random.Range(1,4);
  if (RandomSound == 1) FireWork_Explosion_001.Play();
    if (RandomSound == 2) FireWork_Explosion_002.Play();
    if (RandomSound == 3) FireWork_Explosion_003.Play();
}
	void Update () {
	
	}
}
