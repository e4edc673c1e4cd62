/*
 * Draws the beam as a flat strip. Two parallel rays 0.05 above and below the emitter are cast
 * together, and the quad between their starts and hits is written, in local space, into the
 * MeshFilter's mesh, while the LineRenderer follows the top ray. When both rays hit Mirror roots,
 * ReflectRay reflects each edge about its own normal and recurses, and the final non-mirror hits
 * add a second quad. The end of Update copies the shared arrays into the mesh every frame, so the
 * last arrays built are shown. Only the LaserGunLR side traces anything.
 */
using UnityEngine;

public class LaserGunImprovedMesh : MonoBehaviour {	

	private LineRenderer lineRenderer;


	public Mesh mesh;

    public Vector3[] vertices;
    public int[] triangles;
	
    private int jumpN = 0;
    private int bounces=10;

    /// <summary>
    /// These counts are the array sizes before the next growth, and Update resets them to one quad.
    /// While AddLeight is true, the next ReflectRay call reallocates the arrays; otherwise it
    /// reuses the arrays from earlier frames.
    /// </summary>
    private int VerticesCount = 4;
    private int TrianglesCount = 6;
    private bool AddLeight = true;


    private Vector3 RayVector;


	void Start () {

		lineRenderer = GetComponent<LineRenderer> ();

       
		mesh = GetComponent <MeshFilter> ().mesh;


	}
	





	void ReflectRay(Ray r, RaycastHit h, Ray r02, RaycastHit h02)
	{

        Debug.DrawRay(h.point, r.origin - h.point, Color.green);

        Debug.DrawRay(h02.point, r02.origin - h02.point, Color.green);

		lineRenderer.SetVertexCount(jumpN + 2);
		lineRenderer.SetPosition(jumpN + 1, h.point);

        // On the first call after a reset this gives 4 + 2 = 6 vertices and 6 + 6 = 12 indices,
        // which holds the gun-to-mirror quad plus one more.
        if (AddLeight)
        {
            vertices = new Vector3[VerticesCount + 2];
            triangles = new int[TrianglesCount + 6];
            AddLeight = false;
        }


        // Mesh vertices are in local space, so world hits are converted, and LaserGunPoint becomes
        // the local origin.
        Vector3 ReflectPoint02 = transform.InverseTransformPoint(h.point);
        Vector3 ReflectPoint01 = transform.InverseTransformPoint(h02.point);
        Vector3 LaserGunPoint = transform.InverseTransformPoint(transform.position);
        


        vertices[1] = new Vector3(LaserGunPoint.x, LaserGunPoint.y + 0.05f, LaserGunPoint.z);
        vertices[0] = new Vector3(LaserGunPoint.x, LaserGunPoint.y - 0.05f, LaserGunPoint.z);
      
        vertices[2] = ReflectPoint02;
        vertices[3] = ReflectPoint01;

        // Two triangles that share the 0–2 diagonal form the quad: the bottom and top of the gun
        // edge, then the top and bottom hits.
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 2;
        triangles[4] = 3;
        triangles[5] = 0;

		r = new Ray(h.point, Vector3.Reflect(r.direction, h.normal));
        r02 = new Ray(h02.point, Vector3.Reflect(r02.direction, h02.normal));

		// Both edge rays must hit within 100 units, and if either misses, the strip stops at this
		// mirror.
		if ((jumpN < bounces)&& (Physics.Raycast(r,out h, 100) && (Physics.Raycast(r02, out h02, 100))))
		{
            if ((h.transform.root.tag == "Mirror") && (h02.transform.root.tag == "Mirror"))
			{
				// Every deeper call rewrites slots 0 to 3, so those slots hold only the latest
				// mirror pair. jumpN rises by one per mirror.
				jumpN++;
                AddLeight = true;
                VerticesCount+=2;
                TrianglesCount+=6;
				ReflectRay(r, h, r02, h02);
			}
			else
			{
                Debug.DrawRay(h.point, r.origin - h.point, Color.green);

                Debug.DrawRay(h02.point, r02.origin - h02.point, Color.green);

				lineRenderer.SetVertexCount(jumpN+4);
				lineRenderer.SetPosition(jumpN+3, h.point);

                
                Vector3 ReflectPoint01_2 = transform.InverseTransformPoint(h.point);
                Vector3 ReflectPoint02_2 = transform.InverseTransformPoint(h02.point);

                // The end hits fill slots 4 and 5, and triangles 3‑4‑5 and 5‑2‑3 join the mirror
                // pair to the end pair.
                vertices[5] = ReflectPoint01_2;
                vertices[4] = ReflectPoint02_2;

                triangles[6] = 3;
                triangles[7] = 4;
                triangles[8] = 5;
                triangles[9] = 5;
                triangles[10] = 2;
                triangles[11] = 3;


			}
		}



    }
	
	// Update is called once per frame
	void Update () {
        if (transform.root.tag == "LaserGunLR")
        {
            jumpN = 0;
            VerticesCount = 4;
            TrianglesCount = 6;
            RayVector = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            RaycastHit hit;
            RaycastHit hit02;

            Vector3 RayVector02 = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);

            Ray ray = new Ray(new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z), RayVector);
            Ray ray02 = new Ray(new Vector3(transform.position.x, transform.position.y - 0.05f, transform.position.z), RayVector);

            Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z), RayVector * 100, Color.green);
            Debug.DrawRay(new Vector3(transform.position.x, transform.position.y - 0.05f, transform.position.z), RayVector * 100, Color.green);

            

            lineRenderer.SetPosition(0, transform.position);


            if (Physics.Raycast(ray, out hit, 100) && Physics.Raycast(ray02, out hit02, 100))
            {

                // A mirror counts only when both edges hit one; otherwise the single quad below is
                // built.
                if (hit.transform.root.tag == "Mirror" && hit02.transform.root.tag == "Mirror")
                {
					ReflectRay(ray, hit, ray02, hit02);
                }
                else
                {
                    lineRenderer.SetVertexCount(2);
                    lineRenderer.SetPosition(1, hit.point);
                        
                    // Re-arms growth so that the next frame reaching a mirror allocates fresh
                    // arrays from the counts reset above.
                    AddLeight = true;

					vertices = new Vector3[VerticesCount];
					triangles = new int[TrianglesCount];

					Vector3 StartPoint = transform.InverseTransformPoint(transform.position);
					Vector3 ReflectPoint = transform.InverseTransformPoint(hit.point);
					Vector3 ReflectPoint02 = transform.InverseTransformPoint(hit02.point);

					vertices[1] = new Vector3(StartPoint.x, StartPoint.y + 0.05f, StartPoint.z);
					vertices[0] = new Vector3(StartPoint.x, StartPoint.y - 0.05f, StartPoint.z);

					vertices[2] = ReflectPoint;
					vertices[3] = ReflectPoint02;

					triangles[0] = 0;
					triangles[1] = 1;
					triangles[2] = 2;
					triangles[3] = 2;
					triangles[4] = 3;
					triangles[5] = 0;

                }
            }

        }

        if (transform.root.tag == "LaserGunRL")
        {
            jumpN = 0;
            RayVector = new Vector3(-Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), -Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            

            RaycastHit hit;
            Ray ray = new Ray(transform.position, RayVector);


            lineRenderer.SetPosition(0, transform.position);


            // This side only casts and moves line point 0, so the mesh keeps the arrays built
            // last.
            if (Physics.Raycast(ray, out hit, 100))
            {
            }

        }
        // Vertices are set before triangles so that new indices are checked against the new vertex
        // count, and normals are then rebuilt from the triangles.
        this.mesh.vertices = this.vertices;
        this.mesh.triangles = this.triangles;
        this.mesh.RecalculateNormals();
    }
}
