/*
 * Draws each rope segment as a two-point line from itself to the body its distance joint connects
 * to. Once the joint is disabled or has no connected body, the line is hidden, and nothing in this
 * class shows it again.
 */
using UnityEngine;

public class RopeElement : MonoBehaviour {

    private LineRenderer line;
    private DistanceJoint2D joint;

	void Start () {
        line = GetComponent<LineRenderer>();
        joint = GetComponent<DistanceJoint2D>();
        line.SetVertexCount(2);
	}
	
	// Update is called once per frame
	void Update () {
	    if (joint.enabled)
        {
            line.SetPosition(0, transform.position + new Vector3(0f, 0f, -0.01f));
            if (joint.connectedBody != null)
                line.SetPosition(1, joint.connectedBody.transform.position 
                    + new Vector3(joint.connectedAnchor.x, joint.connectedAnchor.y, -0.01f));
            else
            {
                line.enabled = false;
            }
        }
        else
        {
            line.enabled = false;
        }
	}
}
