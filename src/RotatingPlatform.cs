/*
 * Rotates a rigidbody at speed degrees per second while active, either from the start (selfActive)
 * or after Activate. It stops once the total turned reaches maxAngle; a maxAngle of zero or less
 * lets it turn without limit.
 */
using UnityEngine;

public class RotatingPlatform : MonoBehaviour {

    public float speed = 10f;
    public float maxAngle = 90f;
    public bool clockwise = true;
    public bool selfActive;

    private bool active;
    private float direction;
    private float angle;
    private Rigidbody2D body;

    void Start () {
        body = GetComponent<Rigidbody2D>();
        if (selfActive)
            active = true;
        if (clockwise)
            direction = -1f;
        else
            direction = 1f;
    }

    public void Activate()
    {
        active = true;
    }

    public void Deactivate()
    {
        active = false;
    }

    void Update() {
        // angle is never reset, so after the limit is reached, any later Activate is cancelled at
        // the next Update.
        if (maxAngle > 0 && angle >= maxAngle)
        {
            active = false;
        }
        if (active)
        {           
            body.rotation += speed * direction * Time.deltaTime;
            if (maxAngle > 0)
                angle += speed * Time.deltaTime;
        }
        else
        {
            body.angularVelocity = 0f;
        }
    }
}
