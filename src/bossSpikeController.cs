using UnityEngine;

public class bossSpikeController : MonoBehaviour
{

    /// <summary>
    /// speed is the downward speed each frame; the spike never moves up, it is teleported up.
    /// </summary>
    public float speed = 5f;            //Corprus ground spike speed
    public float damage = 5f;           //Damag given to player 
    public float highY;                 //Highest point for spike to top out
    public float lowY;                  //Lowest point for spike to fall to
    public GameObject explosion;        //Animation for hitting player
    private float nextHit;              //Next time spikes can hit the player
    public Transform target;            //Target the spikes follow
    private Rigidbody2D myRB;           //Spikes physics

    // Start is called before the first frame update
    void Start() {

        myRB = GetComponent<Rigidbody2D>();
        // Needs an object tagged Player in the scene at Start, or this throws.
        target = GameObject.FindGameObjectWithTag("Player").transform;

    }

    // Update is called once per frame
    void Update() {

        move();

    }

    //Moves the spikes up and down on under the player's position 
    void move() {

        Vector3 pos = transform.position;

        //Sees if the spike has hit its lowest point and then resends it to its highest point/original position
        if (pos.y <= lowY) {
            myRB.velocity = new Vector2(0f, 0f);
            // Moving the spike to highY sends it back to the top, and z becomes 0.
            transform.position = new Vector3(transform.position.x, highY);
        }
        // Runs every frame, including right after the reset, so the fall never stops.
        myRB.velocity = new Vector2(0f, speed * -1);
    }

    //If player hit, spike detects and spikes it
    void OnTriggerEnter2D(Collider2D other){

        // The 1-second cooldown is shared with OnTriggerStay2D.
        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            damageTaken.addDamage (damage);

        }

    }
    
    //If player stays in contact, spike keeps hitting the player
    void OnTriggerStay2D(Collider2D other){

        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            damageTaken.addDamage (damage);

        }

    }

}
