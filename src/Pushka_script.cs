/*
 * Turns this object toward the mouse while MainScript's whoisplayer is 1, deriving a shooting
 * direction, two launch points ahead of it and a force capped at 15.38485. When EmmiterFlag and
 * FirstShoot both hold, it enables two particle emitters and plays one random sound, and a
 * coroutine disables the emitters after half a second. A hit from a Doll-tagged root makes this
 * object the active one.
 */
using UnityEngine;
using System.Collections;

public class Pushka_script : MonoBehaviour {
    public float speed;
    public float shootForce;
    public Vector3 ShootingVector = new Vector3(0,0,0);
    public Vector3 RagdollStartPosition = new Vector3(0,0,0);
    public float finalforce = 0;
    public Vector3 ExplosionStartPosition = new Vector3(0,0,0);
    public float pushkarotationL;
    public float pushkarotationR;
    MainScript FPMainScr;
   public ParticleEmitter GunEffect_001;
    public ParticleEmitter GunEffect_002;
    public bool EmmiterFlag;
    public bool SoundPlayFlag;
   public AudioSource Gun_Change_001;
   public AudioSource Gun_Change_002;
    public AudioSource Gun_Change_003;
    void Start() {
        FPMainScr = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
		 
    }


 void Update() {
        if (FPMainScr.whoisplayer==1) {
       
            // While EmmiterFlag stays true this runs every frame and starts another coroutine each
            // time; the first coroutine to finish clears the flag.
            if (EmmiterFlag== true && FPMainScr.FirstShoot == true)
            {
               GunEffect_001.emit = true;
               GunEffect_002.emit = true;
                if (!SoundPlayFlag) SoundPlay();
             
              StartCoroutine(GunEffectOffCoroutine());
            }
            Plane plane = new Plane(new Vector3(0, 0, 1), transform.position);
	    	Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	    	float rayDistance = 0;
	    	float rayDistancex = 0;
	    	float rayDistancey = 0;
			if (plane.Raycast (ray, out rayDistance)) {
	    		Vector3 mousePos = ray.GetPoint (rayDistance);
	    		// now you have your point in space
	    		// now get direction of plane right relative to shooter to make shure what (x+1) or (x-1)
	    		Ray rayx = new Ray(transform.position, mousePos - transform.position);
				Plane planex = new Plane (new Vector3 (1, 0, 0), mousePos - transform.position);
				Plane planey = new Plane (new Vector3 (0, 1, 0), mousePos - transform.position);
				// Raycast results are ignored; with the object at the origin and the mouse at
				// (3,4,0), torsoPoint.x is 3 and wallPoint.y is 4.
				planex.Raycast (rayx, out rayDistancex);
				Vector3 torsoPoint= rayx.GetPoint (rayDistancex);
				planey.Raycast (rayx, out rayDistancey);
				Vector3 wallPoint = rayx.GetPoint (rayDistancey);
				
	    		// now rotation
	    		 
				Quaternion wantedRotation = Quaternion.LookRotation (mousePos - transform.position, new Vector3 (0, 0, 1));
             
				// The extra 90° about x makes the local y axis, not z, point at the mouse.
				wantedRotation *= Quaternion.Euler (90, 0, 0);

				transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, speed * Time.deltaTime);
				
				// Unit vector built from the z angle: 0° gives (0,1,0) and 90° gives (1,0,0).
				ShootingVector= new Vector3 (Mathf.Sin ((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), Mathf.Cos ((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
				RagdollStartPosition = transform.position;
				RagdollStartPosition = transform.position + ShootingVector * 2.5f;
				 
				ExplosionStartPosition=transform.position;
				ExplosionStartPosition = transform.position +  ShootingVector * 2f;
				float axis_x = Mathf.Abs(Mathf.Abs (torsoPoint.x) * Mathf.Sin ((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad));
				float axis_y = Mathf.Abs(Mathf.Abs(wallPoint.y) * Mathf.Cos ((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad));
				// Weighted by aim angle: at z = 0 it equals |wallPoint.y|, so a value of 20 is cut
				// to 15.38485.
				finalforce = axis_x + axis_y;
				if(finalforce > 15.38485f)
				{
					finalforce = 15.38485f;
				}
	    	}
        }
}

 
IEnumerator  GunEffectOffCoroutine()
{

   yield return new WaitForSeconds(0.5f);

    GunEffect_001.emit = false;
    GunEffect_002.emit = false;
   EmmiterFlag = false;
}

/// <summary>
/// Random.Range with int bounds excludes 4, so exactly one of the three sources plays; setting the
/// flag first stops Update from calling this again.
/// </summary>
void SoundPlay()
{
  SoundPlayFlag = true;
  int RandomSound = UnityEngine.Random.Range(1,4);
  if (RandomSound == 1) Gun_Change_001.Play();
    if (RandomSound == 2) Gun_Change_002.Play();
    if (RandomSound == 3) Gun_Change_003.Play();
}





      /// <summary>
      /// A hit while index 1 is already active changes nothing; otherwise findscr1 is also cleared.
      /// </summary>
      void OnCollisionEnter ( Collision collision )
      {
              if (collision.transform.root.tag == "Doll" && FPMainScr.whoisplayer != 1) {
               
               FPMainScr.whoisplayer = 1;
                FPMainScr.findscr1 = false;
            }
      }
}
