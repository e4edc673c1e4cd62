/*
 * Traces a beam through several reflections. Update casts a ray of up to 100 units along the
 * emitter's z angle, reversed for a LaserGunRL root. When the hit object is tagged Mirror, Update
 * hands off to ReflectRay, which recurses once for each further mirror and adds two line points
 * per mirror: the hit and that hit scaled per axis by the next offcet entry. The non-mirror object
 * that ends the path sets LaserLockEnable, which is true only for Lens, and sets LaunchRocket for
 * Fitil.
 */
using UnityEngine;

public class LaserGunImproved : MonoBehaviour {   

	private LineRenderer lineRenderer;

    /// <summary>
    /// jumpN is the line-index base for the current bounce and grows by 2 per mirror, while
    /// OffcetIndex picks the offcet entry and grows by 1. Update resets both every frame.
    /// </summary>
    private int jumpN = 0;
    public bool LaserLockEnable;
    /// <summary>
    /// Casting stops once jumpN reaches this value, so the calls run with jumpN 0, 2, 4, 6, 8 and
    /// 10, which is at most six mirror calls per frame.
    /// </summary>
    private int bounces = 10;

    int OffcetIndex = 1;


    public Vector3[] offcet = new Vector3[10];

    private Vector3 RayVector;

    public bool LaunchRocket;

	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer> ();


	}

    void ReflectRay(Ray r, RaycastHit h)
    {
        // With jumpN = 0 this fills points 2 and 3, and the next mirror, at jumpN = 2, fills
        // points 4 and 5.
        lineRenderer.SetVertexCount(jumpN + 3);
        lineRenderer.SetPosition(jumpN + 2, h.point);

        


        lineRenderer.SetVertexCount(jumpN+4);
        lineRenderer.SetPosition(jumpN+3, new Vector3(h.point.x*offcet[OffcetIndex].x, h.point.y * offcet[OffcetIndex].y, h.point.z * offcet[OffcetIndex].z));

        // Vector3.Reflect mirrors the direction about the surface normal. r and h are struct
        // copies, so reassigning them leaves the caller's values alone.
        r = new Ray(h.point, Vector3.Reflect(r.direction, h.normal));
        

        if ((jumpN < bounces) && Physics.Raycast(r,out h, 100))
        {
            if (h.transform.tag == "Mirror")
            {
                jumpN+=2;
                OffcetIndex++;
                ReflectRay(r, h);
            }
            else
            {
                lineRenderer.SetVertexCount(jumpN + 4);
                // Replaces the scaled point written above with the real end hit.
                lineRenderer.SetPosition(jumpN + 3, h.point);

                if (h.transform.tag == "Lens")
                {
                    LaserLockEnable = true;
                }
                else {

                    LaserLockEnable = false;
                }

                if  (h.transform.tag == "Fitil" )
                {
                    // Only ever set to true in this class.
                    LaunchRocket = true;
                }

            }
        }
        else
        {
            LaserLockEnable = false;
        }
    }

	// Update is called once per frame
	void Update () {
        if (transform.root.tag == "LaserGunLR")
        {
        jumpN = 0;
        OffcetIndex = 1;
        RayVector = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
        RaycastHit hit;
        
        Ray ray = new Ray(transform.position, RayVector);
        
        lineRenderer.SetPosition(0, transform.position);

        // Point 1 starts as the emitter position scaled by offcet[0], and a direct non-mirror hit
        // replaces it below.
        lineRenderer.SetPosition(1, new Vector3(transform.position.x * offcet[0].x, transform.position.y * offcet[0].y, transform.position.z * offcet[0].z));

            // If nothing is hit within 100 units, the line ends there and the lock flag is cleared.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.tag == "Mirror")
                {
                    ReflectRay(ray, hit);
                }

                else
                {
                    lineRenderer.SetVertexCount(2);
                    lineRenderer.SetPosition(1, hit.point);
                    if (hit.transform.tag == "Lens")
                {
                    LaserLockEnable = true;
                }
                else
                {

                    LaserLockEnable = false;
                }
                    if (hit.transform.tag == "Fitil")
                    {
                        LaunchRocket = true;
                    }
                }
            }
            else
            {
                lineRenderer.SetVertexCount(2);
                lineRenderer.SetPosition(1, ray.GetPoint(100));
                LaserLockEnable = false;
            }

    }

        if (transform.root.tag == "LaserGunRL")
        {
            jumpN = 0;
            OffcetIndex = 1;
            // Same trace as above with the direction reversed.
            RayVector = new Vector3(-Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), -Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            RaycastHit hit;
            
            Ray ray = new Ray(transform.position, RayVector);
            
            lineRenderer.SetPosition(0, transform.position);

            lineRenderer.SetPosition(1, new Vector3(transform.position.x * offcet[0].x, transform.position.y * offcet[0].y, transform.position.z * offcet[0].z));

            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.tag == "Mirror")
                {
                    ReflectRay(ray, hit);
                }

                else
                {
                    lineRenderer.SetVertexCount(2);
                    lineRenderer.SetPosition(1, hit.point);
                    if (hit.transform.tag == "Lens")
                    {
                        LaserLockEnable = true;
                    }
                    else
                    {

                        LaserLockEnable = false;
                    }
                    if (hit.transform.tag == "Fitil")
                    {
                        LaunchRocket = true;
                    }
                }
            }
            else
            {
                lineRenderer.SetVertexCount(2);
                lineRenderer.SetPosition(1, ray.GetPoint(100));
                LaserLockEnable = false;
            }

        }


    }









}
