using UnityEngine;

//Destroys object if health runs to 0.
public class enemyHealth : MonoBehaviour {

    public float maxHealth;                     //Sets enemy health
    public GameObject explosion;                //Explodes the enemy on death depending on game object
    public bool excludeScore;                   //Exclude scores fro object if needed
    private float currentHealth;                //the current health of the enemy will change with every shot
    private bool dead;                          //has the enemy died?
    public string damageFrom = "blast";         //Same as others, blast getter, usually there is secondary weapon too
    private Animator charAnim;                  //determines the animation for enemy behavior

    void Start () {

        currentHealth = maxHealth;
        charAnim = GetComponent<Animator> (); 
        
    }

    void Update () {
        
    }

    //Decreases health with every shot
    public void addDamage (float damage, string proj) {

        //Checks projectile type from player weapons and delivers damage that way
        
        if(proj == damageFrom || (proj == "grenade" && damageFrom != "specialOnly")
                || damageFrom == "all" || (proj == "special" && damageFrom == "specialOnly")) {

            currentHealth -= damage;
            
            //Hurt animation for enemy if there is one
            if(charAnim){
            charAnim.SetTrigger ("enemyHurt");
            }

            //if enemy is dead
            if (currentHealth <= 0 && !dead) {

                killObject();

                dead = true;
            }
            
        }
    }
	
    //Kills object and destroys it and adds to score
    void killObject () {

    //Prevents score from adding if it is a scripted death
    if (!excludeScore) {

        //Adds score to game controller, depends on which game object it is destroying
        if (gameObject.CompareTag ("Target")) {
            GameControl.instance.addScore();
        } else if (gameObject.CompareTag ("Enemy")) {
            // Only the Target and Enemy tags score; other tags do not.
            levelController.instance.addScore();
        }
    }   
    
    //Destroys object with particular animation or no animation depending on explosion game object
    if(explosion != null) {
        Instantiate (explosion, transform.position, transform.rotation);
    }
        Destroy (gameObject);
    }
}
