using UnityEngine;

/// <summary>
/// Fires a spread of three needles toward the side the player is on, every fireRate seconds while
/// in range.
/// </summary>
public class cactusController : MonoBehaviour {

	public Transform shootPointLeft;                    //Shoot point on left side of cactus
	public Transform shootPointRight;                   //Shoot point on right side of cactus
	public Transform target;                            //Target to shoot
	public GameObject projectile;                       //Cactus needles
	public float fireRate;                              //How long between each barage of needles
	public float projectileSpeed;                       //Speed of needles in general
	public AudioClip sound;                             //Changes the sound of cactus
	private AudioSource AS;                             //Actually plays and loops the sound
	
	private float distance;                             //Distance between cactus and player
	private bool awake;                                 //Status of cactus determines if it can see/shoot the player
	public float activationDistance = 10f;              //Point in where, when player is in that range, cactus will start shooting
	private float nextFire;                             //Next time cactus can fire a barrage of needles


	// Use this for initialization
	void Start () {

		// Overwrites any target set in the Inspector with the Player-tagged object.
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		AS = GetComponent<AudioSource>();
		AS.clip = sound;

	}

	// Update is called once per frame
	void Update () {
	
		if(target){

			RangeCheck();

			if(awake){
				
				Fire();
			}
		}

	}
	//Checks to see if cactus can see the player
	void RangeCheck(){

		distance = Vector3.Distance (target.transform.position, transform.position);

		// Strictly less than, so a player at exactly activationDistance does not wake it.
		if (distance < activationDistance){

			awake = true;
		} else{

			awake = false;
		}
	}

	//Fires projectiles based on players position
	void Fire(){

		//Fire rate of projectiles
		if (Time.time > nextFire) {

			// A fireRate of 0 fires a volley every frame.
			nextFire = Time.time + fireRate;
			AS.Play();

			// Only x is compared; a player directly above or level counts as right.
			if (target.transform.position.x < transform.position.x) {
				GameObject curProjectile = Instantiate (projectile, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
				// Fixed velocities of up, level and down; projectileSpeed and the target's height
				// are not used.
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-3f, 2f);
				curProjectile = Instantiate (projectile, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-3f, 0);
				curProjectile = Instantiate (projectile, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-3f, -2f);

			} else {
				GameObject curProjectile = Instantiate (projectile, shootPointRight.transform.position, shootPointRight.transform.rotation);
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, 2f);
				curProjectile = Instantiate (projectile, shootPointRight.transform.position, shootPointRight.transform.rotation);
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, 0);
				curProjectile = Instantiate (projectile, shootPointRight.transform.position, shootPointRight.transform.rotation);
				curProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, -2f);
			}
		}
	}
}
