/*
 * Builds a hanging rope at start by spawning a chain of prefab segments between two rigidbodies
 * and linking them with distance joints. For a cargo rope, it shows the result window one second
 * after the rope receives Activate, which RopeCutter sends to the segments' parent.
 */
using UnityEngine;
using System.Collections;

public class Rope : MonoBehaviour {

    public int elements;
    public Rigidbody2D jointTarget;
    public Rigidbody2D connectedTarget;
    public GameObject jointPrefab;
    public bool cargoRope;

    private DistanceJoint2D jointComponent;
    private GameObject[] joints;
    private Vector3 startPos;
    private Vector3 endPos;

    // Use this for initialization
    void Start () {
        
        jointComponent = jointTarget.GetComponent<DistanceJoint2D>();
        
        // elements must be at least one, since joints[0] and joints[elements - 1] are used below.
        joints = new GameObject[elements];
        
        for (int x = 0; x < elements; x++)
        {
            // Segments spawn 0.2 units apart straight down from the target's joint anchor; the
            // joints then pull them into place.
            joints[x] = Instantiate(jointPrefab, 
                (jointTarget.position + jointComponent.anchor + new Vector2(0, - 0.2f * x)),
                Quaternion.identity) as GameObject;
            // Total rope mass stays 0.4 whatever the count, e.g. 4 elements of 0.1 each.
            joints[x].GetComponent<Rigidbody2D>().mass = 0.4f / elements;
            joints[x].transform.SetParent(transform);
        }
        
        jointTarget.GetComponent<DistanceJoint2D>().connectedBody = joints[0].GetComponent<Rigidbody2D>();
        // Every link gets the straight-line distance between the two bodies split evenly, e.g. 2
        // units over 4 elements gives 0.5.
        jointTarget.GetComponent<DistanceJoint2D>().distance =
            Vector2.Distance(jointTarget.position, connectedTarget.position) / elements;
        joints[elements - 1].GetComponent<DistanceJoint2D>().connectedBody = connectedTarget;
        for (int y = 0; y < elements; y++)
        {
            // The last segment is skipped here because it was already joined to connectedTarget
            // above.
            if (y < elements - 1)
                joints[y].GetComponent<DistanceJoint2D>().connectedBody = joints[y+1].GetComponent<Rigidbody2D>();
            joints[y].GetComponent<DistanceJoint2D>().distance =
                Vector2.Distance(jointTarget.position, connectedTarget.position) / elements;
            // The collider radius is a quarter of the link length, e.g. 0.125 for a 0.5 link.
            joints[y].GetComponent<CircleCollider2D>().radius = 
                joints[y].GetComponent<DistanceJoint2D>().distance / 4;
        }
    }

    public void Activate()
    {
        if (cargoRope)
            StartCoroutine("ShowResult");
    }

    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(1);
        // Needs an object tagged "EndPlace" in the scene.
        GameObject.FindGameObjectWithTag("EndPlace").GetComponent<EndPlace>().resultWindow.Show(0);
    }
    
}
