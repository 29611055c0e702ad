using UnityEngine;

/// <summary>
/// Patrols back and forth while idle; once the target comes within attackRange it chases for good,
/// because idle is never set back to true.
/// </summary>
public class batController : MonoBehaviour
{
    public Transform target;                //Target to track
    public GameObject explosion;            //Explosion animation for when bat hits player
    private float nextHit;                  //Next time bat can hit player
    public float idleDist = 5f;             //Idle distance bat will move
    public float nextIdleTurn = 1f;         //Sets time for bat to turn around
    public float attackForce = 5f;          //The force bat gives to player to hit the player
    public float attackRange = 12f;         //Radius bat will detect player and attack the player
    public float damage = 5f;               //Damage the bat will do to the player on hit
    public AudioClip sound;                 //Changes the sound of bat
    private AudioSource AS;                 //Actually plays and loops the sound
    public float audioLoop = 13f;           //Adjusts the time for the bat noises to play
    private float audioPlay;                //Congruent to audioLoop

    private Rigidbody2D myRb;               //Bat's rigidbody
    private bool idle;                      //Idle status
    private bool forward;                   //Determines the bat's direction they are facing
    private float direction;                //Sets bat direction to random number
    private float targetDistance;           //Sets distance between player and bat to a number
    private float targetDirection;          //Sets direction of player given where bat is in comparison
    private float idleTurnTime;             //Sets the next time bat will turn around
    private int flapCount;                  //Number used to turn around the bat (for some reason)

    void Awake() {

        idle = true;
        myRb = GetComponent<Rigidbody2D>();
        AS = GetComponent<AudioSource>();
        AS.clip = sound;

        flapCount = 0;

        //Gets random number from 1 to 10 and then determines which way the bat should face based on above 4 or below 5
        direction = Random.Range (1f, 10f);          
        forward = true;                 
        
        if (direction > 5f) {
            flip();
        }
    }

    /// <summary>
    /// RangeCheck reads target with no null check, so target must be assigned.
    /// </summary>
    void Update() {

        RangeCheck();

        if (idle) {
            moveIdly();
        }
        else{
            moveAttackingly();
        }

    }

    void FixedUpdate() {

        if (target) {
            // A positive value means the target is to the left of the bat.
            targetDirection = transform.position.x - target.position.x;
        }
    }
    //flips the transform of bat 180 degrees when it needs to
    void flip(){

        forward = !forward;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

    }
    //moves bat until it reaches "dist" meters away, then turns around and goes other way
    /*
    *****NOTE******
    This function literally keeps track of the flaps the bat is doing back to the original spot
    Can't explain any better i dont think
    */
    void moveIdly(){

        //When the flaps are equal to 0 in forward position
        //and it flaps back and forth more than 2 times

        //or

        //when the flaps are equal to 2 in a not forward direction
        if ((forward && flapCount == 0) || flapCount == 2) {

            //checks time for flip
            if (Time.time > idleTurnTime) {

                if (flapCount == 2) {
                    flip();
                    flapCount--; //flapCount will equal one when done
                }
                else {

                    flapCount = 1;
                }

                // Velocity is zeroed first so each push starts from rest; with idleDist 5 the
                // force is 250.
                myRb.velocity = new Vector2(0f, 0f);
                myRb.AddForce(new Vector2(-idleDist * 50f, 0f));
                idleTurnTime = Time.time + nextIdleTurn;
            }

        }
        //When the flaps are equal to 0 in a not forward direction
        //and it flaps back and forth less than 1 time

        //or

        //When the flaps are equal to 1 in a forward position
        else if ((!forward && flapCount == 0) || flapCount == 1) {

            //checks time for flip
            if (Time.time > idleTurnTime) {

                if (flapCount == 1) {
                    flip();
                    flapCount++; //flapCount will equal two when done
                }
                else {
                    flapCount = 2;
                }

                myRb.velocity = new Vector2(0f, 0f);
                myRb.AddForce(new Vector2(idleDist * 50f, 0f));
                idleTurnTime = Time.time + nextIdleTurn;

            }

        }

    }
    //Sees how close target is by distance, and sets bat agro
    void RangeCheck() {

        targetDistance = Vector3.Distance(transform.position, target.transform.position);

        //If taget in range of attack
        if (targetDistance <= attackRange) {
            idle = false;
            //Sets up bats attack sound
            if(Time.time > audioPlay) {
                // The sound restarts at most once every audioLoop seconds while the target is in
                // range.
                audioPlay = Time.time + audioLoop;
                AS.Play();
            }
        }
    }

    //Move toward target
    void moveAttackingly() {

        //Depending on player position, this checks where the bat should face
        if (targetDirection > 0 && !forward) {
            flip();
        }else if (targetDirection < 0 && forward){

            flip();
        }

        //Puts the player's postion vector to a normal and sends the bat toward that target continually
        Vector2 mov = target.transform.position - transform.position;
        mov.Normalize();
        myRb.velocity = new Vector2(0f, 0f);
        // The direction is normalized, so the chase speed is always attackForce, whatever the
        // distance.
        myRb.velocity = mov * attackForce;

    }

    //When bat hits player
    void OnTriggerEnter2D(Collider2D other) {

        // The 1-second cooldown is shared with OnTriggerStay2D, so contact deals damage at most
        // once per second.
        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            // The Player-tagged collider must carry playerHealth, or this throws.
            damageTaken.addDamage (damage);

        }
    }

    //When bat collider stays on the player continually
    void OnTriggerStay2D(Collider2D other) {

        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            damageTaken.addDamage (damage);

        }
    }

}
