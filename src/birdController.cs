using UnityEngine;

/// <summary>
/// Hops toward the target and fires at it only while awake and grounded.
/// </summary>
public class birdController : MonoBehaviour {

    public float jumpSpeed;                 //Sets the jump speed of the bird
    public LayerMask groundLayer;           //Determines which layers the bird can be on
    public Transform groundCheck;           //Determines if bird is grounded
    public Transform gunTip;                //Determines object which guns are shot from
    public GameObject blast;                //Prefab used for guns
    public GameObject explosion;            //Explosion animation for when bird hits player
    public float fireRate = 0.5f;           //Fire rate of gun from bird
    public float blastSpeed = 1f;           //Speed of gun from bird
    public float hopRate = 0.5f;            //Rate at which bird hops toward player
    public float hopDist = 0.5f;            //Distance at which bird hops along x axis  toward player
    public AudioClip sound;                 //Changes the sound of bird
    private AudioSource AS;                 //Actually plays and loops the sound
    public float audioLoop = 12f;           //Adjusts the time for the bird noises to play
    private float audioPlay;                //Congruent to audioLoop

    private Rigidbody2D myRB;               //bird's rigidbody
    private Animator charAnim;              //Determines the animations playing on the bird
    private bool facing = true;             //Determines which way the bird is facing
    private bool forward;                   //Reiterates the facing status
    private bool grounded;                  //Determines if the bird is touching the ground
    private float feetCircle = 0.2f;        //Transforms the circle the bird is on top of, which gives the bird as many points to stand on
    private float nextHop;                  //Time till the bird next hops
    private float nextFire;                 //Time till next blast fires
    public float wakeRange = 15f;           //Range the bird will wake up and shoot when player in that distance
    public Transform target;                //Target for bird to shoot and hop toward
    private float targetDirection;          //Vector for where the player is in comparison to the bird
    private float distance;                 //Distance between bird and player
    private bool awake;                     //"Awake bool for player in range"

    //Stuff grabbed from modded AI part 3 for dodging the bullets
    //Basically sees if bullet distance is close to bird for dodge, and then dodges the bullet
    //Goes up 15 meters in the air for 5 seconds, then swoops back down to re-engage
    public Transform dodgeBullet;           //Gets the bullet transform
    private float bulletDist;               //Distance of bullet
    public float dodgeDistance = 5;         //How far bird will begin to dodge bullets
    private bool dodge;                     //If bird is dodging bullet
    public float dodgeRate = 5;             //How long bird will be scared and in the air for
    private float nextDodge;                //The next time the bird will be scared
    private float playerDist;               //The distance between the player and the bird

    public float damage = 5;                //Damage given to player
    private float nextHit;                  //Next time bird can hit player

    void Awake() {

        myRB = GetComponent<Rigidbody2D>();
        charAnim = GetComponent<Animator>();
        charAnim.SetBool ("isGrounded", true);
        forward = true;
        AS = GetComponent<AudioSource>();
        AS.clip = sound;
        
    }

    void Update() {

        if (target) {

            RangeCheck();

        
            // Hops and shots both wait for grounded, so a bird in the air neither hops nor fires.
            if(grounded && awake) {

                //Sends bird back to ground
                charAnim.SetBool("isGrounded", grounded);

                //Continually hops toward player at set intervals
                if (Time.time > nextHop) {

                    nextHop = Time.time + hopRate;

                    //Hops depending on player direction
                    if(targetDirection > 0) {

                        if(!dodge){
                            // dodge raises only the vertical force, from 20 to 30 times jumpSpeed;
                            // with hopDist 0.5 the horizontal force is 17500.
                            myRB.AddForce(new Vector2(-hopDist * 7f * 5000, jumpSpeed * 20f));
                        }
                        else{
                        myRB.AddForce(new Vector2(-hopDist * 7f * 5000, jumpSpeed * 30f));
                        }

                        forward = true;

                        flip(forward);
                    }
                    else if(targetDirection < 0) {

                       if(!dodge){
                            myRB.AddForce(new Vector2(hopDist * 7f * 5000, jumpSpeed * 20f)); 
                       }     
                       else{
                        myRB.AddForce(new Vector2(hopDist * 7f * 5000, jumpSpeed * 30f));
                       }
                        forward = false;

                        flip(forward);
                    }
                    else{

                        myRB.AddForce(new Vector2(0f, jumpSpeed * 20f));

                    }

                }

                //fires guns at set intervals
                fireProjectile(blast, fireRate);
                
            }

        }

    }

    /// <summary>
    /// groundCheck and target are read in physics steps, so Update sees values up to one step old.
    /// </summary>
    void FixedUpdate() {

        //makes bird's feet know how and when its grounded on certain objects
        grounded = Physics2D.OverlapCircle(groundCheck.position, feetCircle, groundLayer);
        charAnim.SetBool("isGrounded", grounded);

        if (target) {

            targetDirection = transform.position.x - target.position.x;
        }
    }

    //flips bird facing direction 180 degrees
    void flip(bool facingDir){

        if (facingDir != facing){

            facing = !facing;
            Vector3 theScale = transform.localScale;
            theScale.x *=-1;
            transform.localScale = theScale;

        }

    }

    //another bullet fire function
    //creates and shoots projectiles at set intervals
    void fireProjectile(GameObject fire, float rate){


        if (Time.time > nextFire) {

            nextFire = Time.time + rate;
            charAnim.SetTrigger("attack");

            // Aims from the bird's centre, while the bullet spawns at gunTip.
            Vector2 mov = target.transform.position - transform.position;
            mov.Normalize();
            
            // Spawns the blast field, not the fire parameter.
            GameObject bullet = Instantiate (blast, gunTip.transform.position, gunTip.transform.rotation);
            bullet.GetComponent<Rigidbody2D>().velocity = mov * blastSpeed;
        }

    }

    //Sees distance of player and bird, to see if bird will initiate attack
    void RangeCheck() {


        distance = Vector3.Distance(transform.position, target.transform.position);
        
        //attacks if player is in range
        if (distance <= wakeRange) {

            //sets fire delay to after 2 seconds to compensate for awake attack
            if(!awake){
                // Only on the asleep-to-awake change; the first shot comes 2 seconds after waking.
                nextFire = Time.time + 2f;
            }

            awake = true;

            //sets up noise attack
            if(Time.time > audioPlay) {
                audioPlay = Time.time + audioLoop;
                AS.Play();
            }

        } else{

            awake = false;
        } 

        //makes bird jump higher if player is more than 5 meters above it, to engage
        playerDist = target.transform.position.y - transform.position.y;
        // Makes dodge true whenever the target is more than 5 units above the bird, which raises
        // its hops.
        if(playerDist > 5f){

            dodge = true;
        } else{

            dodge = false;
        }


    }
    //sends bird up high for 5 seconds
    bool Dodge(){

        // Triggers at most once every dodgeRate seconds.
        if (dodge && Time.time > nextDodge) {

            nextDodge = Time.time + dodgeRate;
            myRB.AddForce(new Vector2(0f, jumpSpeed * 15f));
            return true;

        } else return false;
    }

    //When bird hits player
    void OnTriggerEnter2D(Collider2D other){

        // The 1-second cooldown is shared with OnTriggerStay2D.
        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            damageTaken.addDamage (damage);

        }

    }

    //When bird collider stays on the player continually
    void OnTriggerStay2D(Collider2D other){

        if (other.CompareTag ("Player") && Time.time > nextHit) {

            nextHit = Time.time + 1.0f;
            Instantiate (explosion, other.transform.position, other.transform.rotation); 
            playerHealth damageTaken = other.gameObject.GetComponent<playerHealth> ();
            damageTaken.addDamage (damage);

        }

    }

}
