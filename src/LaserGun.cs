/*
 * Each frame, casts one ray in the XY plane along the emitter's z angle and draws it with the
 * attached LineRenderer. If the first object hit has a root tagged Mirror with z from 0 to 180 and
 * y exactly 0 or 180, it casts one reflected ray and adds a third line point at its hit. A
 * LaserGunLR root fires along the angle and a LaserGunRL root fires the opposite way, and each has
 * its own reflection formulas. A ray that hits nothing is drawn 100 units long.
 */
using UnityEngine;

public class LaserGun : MonoBehaviour {   

	private LineRenderer lineRenderer;
    public RaycastHit hit;
    public RaycastHit hit2;
    public RaycastHit hit3;
    private Vector3 RayVector;
    private Vector3 NullVector=new Vector3(0.0f, 0.0f, 0.0f);

    public bool MakingNewRay=false;

	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer> ();


	}
	
	// Update is called once per frame
	void Update () {
        if (transform.root.tag == "LaserGunLR")
        {
            // Points 0 and 1 are written every frame, and the vertex count left from the previous
            // frame stays until the mirror checks below set it.
            lineRenderer.SetPosition(0, transform.position);

            RayVector = new Vector3(Mathf.Cos(transform.rotation.eulerAngles.z*Mathf.Deg2Rad), Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            if (!Physics.Raycast(transform.position, RayVector, out hit))
                hit.point = transform.position + RayVector * 100;

            lineRenderer.SetPosition(1, hit.point);
           
            // For a mirror with y = 0 the outgoing angle is 2·mirrorZ − gunZ. With gun z = 0 and
            // mirror z = 45 this gives 90, so the beam turns straight up. Once the ray has hit
            // something, the single & evaluates every operand.
            if (hit.transform != null && hit.transform.root.tag == "Mirror" & hit.transform.rotation.eulerAngles.z >= 0 & hit.transform.rotation.eulerAngles.z <= 180 & hit.transform.rotation.eulerAngles.y == 0)
            {
                lineRenderer.SetVertexCount(3);

                RayVector = new Vector3(Mathf.Cos((hit.transform.rotation.eulerAngles.z * 2 -transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), Mathf.Sin((hit.transform.rotation.eulerAngles.z * 2 -transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
                // The origin expression reduces to hit.point, so the reflected ray starts where
                // the first one landed.
                if (!Physics.Raycast(hit.transform.position + (hit.point - hit.transform.position), RayVector, out hit2))
                    hit2.point = hit.point + RayVector * 100;
               
                lineRenderer.SetPosition(2, hit2.point);
            }
            else
            {
                // This drops the reflected segment, but the y = 180 check below can raise the
                // count back to 3, so the two checks must stay in this order.
                lineRenderer.SetVertexCount(2);
            }

            // For a mirror flipped to y = 180 the angle is 2·mirrorZ + gunZ and y is negated. Gun
            // 0 with mirror 45 gives angle 90 and direction (0, −1, 0).
            if (hit.transform != null && hit.transform.root.tag == "Mirror" & hit.transform.rotation.eulerAngles.z >= 0 & hit.transform.rotation.eulerAngles.z <= 180 & hit.transform.rotation.eulerAngles.y == 180)
            {
                lineRenderer.SetVertexCount(3);

                RayVector = new Vector3(Mathf.Cos((hit.transform.rotation.eulerAngles.z * 2+ transform.rotation.eulerAngles.z) * Mathf.Deg2Rad),- Mathf.Sin((hit.transform.rotation.eulerAngles.z * 2 + transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
                if (!Physics.Raycast(hit.transform.position + (hit.point - hit.transform.position), RayVector, out hit2))
                    hit2.point = hit.point + RayVector * 100;
                Debug.DrawRay(hit.transform.position + (hit.point - hit.transform.position), RayVector * 100, Color.green);

                lineRenderer.SetPosition(2, hit2.point);
            }
        }

        if (transform.root.tag == "LaserGunRL")
        {
            lineRenderer.SetPosition(0, transform.position);

            // Both components are negated, so at z = 0 this emitter points along −x.
            RayVector = new Vector3(-Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), -Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), 0);
            if (!Physics.Raycast(transform.position, RayVector, out hit))
                hit.point = transform.position + RayVector * 100;

            lineRenderer.SetPosition(1, hit.point);

            // On this side a y = 180 mirror uses 2·mirrorZ + gunZ with x negated. Gun 0 with
            // mirror 45 gives (0, 1, 0).
            if (hit.transform != null && hit.transform.root.tag == "Mirror" & hit.transform.rotation.eulerAngles.z >= 0 & hit.transform.rotation.eulerAngles.z <= 180 & hit.transform.rotation.eulerAngles.y == 180)
            {
                lineRenderer.SetVertexCount(3);

                RayVector = new Vector3(-Mathf.Cos((hit.transform.rotation.eulerAngles.z * 2 + transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), Mathf.Sin((hit.transform.rotation.eulerAngles.z * 2 + transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
                if (!Physics.Raycast(hit.transform.position + (hit.point - hit.transform.position), RayVector, out hit2))
                    hit2.point = hit.point + RayVector * 100;

                lineRenderer.SetPosition(2, hit2.point);
            }
            else
            {
                lineRenderer.SetVertexCount(2);
            }

            if (hit.transform != null && hit.transform.root.tag == "Mirror" & hit.transform.rotation.eulerAngles.z >= 0 & hit.transform.rotation.eulerAngles.z <= 180 & hit.transform.rotation.eulerAngles.y == 0) 
            {
                lineRenderer.SetVertexCount(3);

                // On this side a y = 0 mirror uses 2·mirrorZ − gunZ with both components negated.
                // Gun 0 with mirror 45 gives (0, −1, 0).
                RayVector = new Vector3(-Mathf.Cos((hit.transform.rotation.eulerAngles.z * 2 - transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), -Mathf.Sin((hit.transform.rotation.eulerAngles.z * 2 - transform.rotation.eulerAngles.z) * Mathf.Deg2Rad), 0);
                if (!Physics.Raycast(hit.transform.position + (hit.point - hit.transform.position), RayVector, out hit2))
                    hit2.point = hit.point + RayVector * 100;
                Debug.DrawRay(hit.transform.position + (hit.point - hit.transform.position), RayVector * 100, Color.green);

                lineRenderer.SetPosition(2, hit2.point);
            }
        }
    }
}
