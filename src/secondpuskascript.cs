/*
 * Subclass of Pushka_script that aims this object at the mouse while whoisplayer is 2, deriving
 * the inherited ShootingVector, launch points and an uncapped finalforce. Whenever EmmiterFlag is
 * true, it enables both emitters, plays one random sound once and starts its own coroutine, which
 * turns the emitters off after half a second. Unlike the base class it does not wait for
 * FirstShoot. A hit from a Doll-tagged root while another index is active sets FirstShoot, makes
 * the index 2 and clears findscr2.
 */
using UnityEngine;
using System.Collections;

public class secondpuskascript : Pushka_script {
   MainScript SPMainScr;

    void Start() {
        SPMainScr = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
     


     }

      void Update() {
        if (SPMainScr.whoisplayer == 2) {
            // Runs every frame while the flag holds, so several coroutines can be pending; the
            // first one to finish clears the flag.
            if (EmmiterFlag == true) {
                GunEffect_001.emit = true;
                GunEffect_002.emit = true;
             
                if (!SoundPlayFlag) SoundPlay();
             
             
                StartCoroutine(GunEffectOffCoroutine());
            }
            Plane plane = new Plane(new Vector3(0, 0, 1), transform.position);
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float rayDistance = 0;
            float rayDistancex = 0;
            float rayDistancey = 0;
            if (plane.Raycast(ray, out rayDistance))
            {
                Vector3 mousePos = ray.GetPoint(rayDistance);
                // now you have your point in space
                // now get direction of plane right relative to shooter to make shure what (x+1) or (x-1)
                Ray rayx = new Ray(transform.position, mousePos - transform.position);
                Plane planex = new Plane(new Vector3(1, 0, 0), mousePos - transform.position);
                Plane planey = new Plane(new Vector3(0, 1, 0), mousePos - transform.position);
                // Raycast results are ignored; with the object at the origin and the mouse at
                // (3,4,0), torsoPoint.x is 3 and wallPoint.y is 4.
                planex.Raycast(rayx, out rayDistancex);
                Vector3 torsoPoint = rayx.GetPoint(rayDistancex);
                planey.Raycast(rayx, out rayDistancey);
                Vector3 wallPoint = rayx.GetPoint(rayDistancey);
                // now rotation
                Quaternion wantedRotation = Quaternion.LookRotation(mousePos - transform.position, new Vector3(0, 0, 1));
                wantedRotation *= Quaternion.Euler(90, 0, 0);
                transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, speed * Time.deltaTime);

                // An angle of 0° gives (0,1,0) and 90° gives (1,0,0).
                ShootingVector = new Vector3(Mathf.Sin((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), Mathf.Cos((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
                RagdollStartPosition = transform.position;
                RagdollStartPosition = transform.position + ShootingVector * 2.5f;
                ExplosionStartPosition = transform.position;
                ExplosionStartPosition = transform.position + ShootingVector * 2f;

                float axis_x = Mathf.Abs(Mathf.Abs(torsoPoint.x) * Mathf.Sin((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad));

                float axis_y = Mathf.Abs(Mathf.Abs(wallPoint.y) * Mathf.Cos((transform.rotation.eulerAngles.z) * Mathf.Deg2Rad));
                // At z = 90° only axis_x counts, giving |torsoPoint.x|.
                finalforce = axis_x + axis_y;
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
/// Int Range excludes 4, so one of the three sources plays; setting SoundPlayFlag first stops
/// Update from repeating it.
/// </summary>
void SoundPlay()
{
  SoundPlayFlag = true;
  int RandomSound = UnityEngine.Random.Range(1,4);
  if (RandomSound == 1) Gun_Change_001.Play();
    if (RandomSound == 2) Gun_Change_002.Play();
    if (RandomSound == 3) Gun_Change_003.Play();
}

      void OnCollisionEnter ( Collision collision )
      { 
        
        // All three writes are skipped when index 2 is already active.
        if (collision.transform.root.tag == "Doll" && SPMainScr.whoisplayer != 2  ) { SPMainScr.FirstShoot =true;
                    
                    
                      SPMainScr.whoisplayer = 2;
                      SPMainScr.findscr2 = false;

                  
                    
        }
      }
}
