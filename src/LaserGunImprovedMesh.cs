/*
 * Draws the beam as a flat strip. Two parallel rays 0.05 either side of the emitter's local x axis
 * are cast together, and the quad between their starts and hits is written, in local space, into
 * the MeshFilter's mesh, while the LineRenderer follows the top ray. An edge ray that hits nothing
 * within 100 units ends there. When both rays hit Mirror roots, ReflectRay reflects each edge about
 * its own normal and recurses, adding a quad for each mirror, and the final non-mirror hits add the
 * last one. The end of Update copies the shared arrays into the mesh every frame, so the last
 * arrays built are shown. Only the LaserGunLR side traces anything.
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
    /// These counts are the array sizes before the next growth, and Update resets them to one quad,
    /// empties the arrays and sets AddLength. While AddLength is true, the next ReflectRay call
    /// grows the arrays, keeping what the earlier calls of the frame wrote.
    /// </summary>
    private int VerticesCount = 4;
    private int TrianglesCount = 6;
    private bool AddLength = true;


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
        if (AddLength)
        {
            System.Array.Resize(ref vertices, VerticesCount + 2);
            System.Array.Resize(ref triangles, TrianglesCount + 6);
            AddLength = false;
        }


        // Mesh vertices are in local space, so world hits are converted, and LaserGunPoint becomes
        // the local origin.
        Vector3 ReflectPoint02 = transform.InverseTransformPoint(h.point);
        Vector3 ReflectPoint01 = transform.InverseTransformPoint(h02.point);
        Vector3 LaserGunPoint = transform.InverseTransformPoint(transform.position);
        


        vertices[1] = new Vector3(LaserGunPoint.x, LaserGunPoint.y + 0.05f, LaserGunPoint.z);
        vertices[0] = new Vector3(LaserGunPoint.x, LaserGunPoint.y - 0.05f, LaserGunPoint.z);
      
        // Pair j of the strip (0 the gun edge, then each mirror, then the end) takes slots 2j and
        // 2j + 1. A mirror swaps the beam's sides, so every other pair is stored the other way
        // round, and the same corner order gives every quad the same facing.
        vertices[2 + jumpN * 2 + jumpN % 2] = ReflectPoint02;
        vertices[3 + jumpN * 2 - jumpN % 2] = ReflectPoint01;

        // Two triangles that share a diagonal form the quad from the last pair (the gun edge, or
        // the last mirror) to this mirror's pair.
        triangles[jumpN * 6] = jumpN * 2;
        triangles[jumpN * 6 + 1] = jumpN * 2 + 1;
        triangles[jumpN * 6 + 2] = jumpN * 2 + 2;
        triangles[jumpN * 6 + 3] = jumpN * 2 + 2;
        triangles[jumpN * 6 + 4] = jumpN * 2 + 3;
        triangles[jumpN * 6 + 5] = jumpN * 2;

		r = new Ray(h.point, Vector3.Reflect(r.direction, h.normal));
        r02 = new Ray(h02.point, Vector3.Reflect(r02.direction, h02.normal));

		// Both edge rays must hit within 100 units, and if either misses, the strip stops at this
		// mirror.
		if ((jumpN < bounces)&& (Physics.Raycast(r,out h, 100) && (Physics.Raycast(r02, out h02, 100))))
		{
            if ((h.transform.root.tag == "Mirror") && (h02.transform.root.tag == "Mirror"))
			{
				// Each deeper call writes its mirror pair and quad past the earlier ones. jumpN
				// rises by one per mirror.
				jumpN++;
                AddLength = true;
                VerticesCount+=2;
                TrianglesCount+=6;
				ReflectRay(r, h, r02, h02);
			}
			else
			{
                Debug.DrawRay(h.point, r.origin - h.point, Color.green);

                Debug.DrawRay(h02.point, r02.origin - h02.point, Color.green);

				lineRenderer.SetVertexCount(jumpN+3);
				lineRenderer.SetPosition(jumpN+2, h.point);

                
                Vector3 ReflectPoint01_2 = transform.InverseTransformPoint(h.point);
                Vector3 ReflectPoint02_2 = transform.InverseTransformPoint(h02.point);

                // The end hits fill the next pair's slots, 4 and 5 after one mirror, and triangles
                // 3‑4‑5 and 5‑2‑3, moved on by two slots per further mirror, join the last mirror
                // pair to the end pair.
                vertices[5 + jumpN * 2 - jumpN % 2] = ReflectPoint01_2;
                vertices[4 + jumpN * 2 + jumpN % 2] = ReflectPoint02_2;

                triangles[6 + jumpN * 6] = 3 + jumpN * 2;
                triangles[7 + jumpN * 6] = 4 + jumpN * 2;
                triangles[8 + jumpN * 6] = 5 + jumpN * 2;
                triangles[9 + jumpN * 6] = 5 + jumpN * 2;
                triangles[10 + jumpN * 6] = 2 + jumpN * 2;
                triangles[11 + jumpN * 6] = 3 + jumpN * 2;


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
            AddLength = true;
            vertices = new Vector3[0];
            triangles = new int[0];
            RayVector = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            RaycastHit hit;
            RaycastHit hit02;

            Vector3 RayVector02 = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);

            // The edge rays start where the mesh's gun edge is, 0.05 either side in local y.
            Ray ray = new Ray(transform.TransformPoint(new Vector3(0, 0.05f, 0)), RayVector);
            Ray ray02 = new Ray(transform.TransformPoint(new Vector3(0, -0.05f, 0)), RayVector);

            Debug.DrawRay(ray.origin, RayVector * 100, Color.green);
            Debug.DrawRay(ray02.origin, RayVector * 100, Color.green);

            

            lineRenderer.SetPosition(0, transform.position);


            if (!Physics.Raycast(ray, out hit, 100)) hit.point = ray.GetPoint(100);
            if (!Physics.Raycast(ray02, out hit02, 100)) hit02.point = ray02.GetPoint(100);
            // A mirror counts only when both edges hit one; otherwise the single quad below is
            // built.
            if (hit.transform != null && hit02.transform != null && hit.transform.root.tag == "Mirror" && hit02.transform.root.tag == "Mirror")
            {
				ReflectRay(ray, hit, ray02, hit02);
            }
            else
            {
                lineRenderer.SetVertexCount(2);
                lineRenderer.SetPosition(1, hit.point);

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
        // The mesh is cleared first, so that a smaller vertex array is not checked against the
        // last frame's triangles, and normals are then rebuilt from the triangles.
        this.mesh.Clear();
        this.mesh.vertices = this.vertices;
        this.mesh.triangles = this.triangles;
        this.mesh.RecalculateNormals();
    }
}
