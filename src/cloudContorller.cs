using UnityEngine;

/// <summary>
/// Drifts left at speed and wraps back to highX at its starting height once it reaches lowX.
/// </summary>
public class cloudContorller : MonoBehaviour {

    public float speed = 5f;    //Speed of cloud
    public float lowX;          //Lowest X boundry cloud will reach
    public float highX;         //Highest X boundry cloud will reach
    public float windInterval = 5f;//Sets windspeed/time cloud stops along way
    private float yPos;         //y position of cloud
    private Vector3 startPos;   //Starting position of cloud  

    private Rigidbody2D myRB;   //Cloud rigidbody
    private float nextMove;     //Next time cloud should regain its speed

    // Use this for initialization
    void Start() {

        yPos = transform.position.y;
        myRB = GetComponent<Rigidbody2D>();
        // The z of the wrap point is 0.
        startPos = new Vector3(highX, yPos);

    }

    // Update is called once per frame
    void Update() {

        posCheck();
        moveCloud();

    }

    //moves the cloud indefinitely
    void moveCloud() {

        if (Time.time > nextMove) {

            // The velocity is reapplied every windInterval seconds; nothing else changes it, so
            // the speed stays constant.
            nextMove = Time.time + windInterval;
            myRB.velocity = new Vector2(0f, 0f);    //zeros velocity before applying new speed for less motion sickness
            myRB.velocity = new Vector2(-speed, 0f);

        }

    }

    //checks distance of last point cloud was to re-denote new start point
    void posCheck() {

        if (transform.position.x <= lowX) {

            // Teleports the cloud; the velocity is kept, so the drift goes on.
            transform.position = startPos;

        }
    }
}
