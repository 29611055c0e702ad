using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks boss health on a UI slider and scores once on death.
/// </summary>
public class bossHealth : MonoBehaviour {

    public float maxHealth;                 //Sets boss health 
    private float currentHealth;            //Sets boss health to down amount
    private bool dead;                      //Boss is dead
    private Animator charAnim;              //Boss hurt animation
    public Slider healthSlider;             //Gets slider on canvas UI

    void Start() {

        currentHealth = maxHealth;
        charAnim = GetComponent<Animator> ();

        // The slider range is set from maxHealth, so a maxHealth of 0 gives an empty bar.
        healthSlider.maxValue = maxHealth;
        healthSlider.value = maxHealth;
    }

    void Update () {
    }

    //Makes boss loose health if something collides with it
    public void addDamage (float damage){

        // Health can go below 0; the slider clamps the shown value to its range.
        currentHealth -= damage;
        
        //Updates above slider
        healthSlider.value = currentHealth;
        
        charAnim.SetTrigger ("enemyHurt");

        //If boss is dead
        if (currentHealth <= 0 && !dead) {

            killObject();

            dead = true;
        }
    }

    //Do not think this is used
    public float getHealth(){

        return currentHealth;

    }

    //Kills boss and changes spawn game object settings
    void killObject () {

        // Scoring depends on the tag; an object with any other tag is destroyed without score.
        if (gameObject.CompareTag ("Target")) {
            GameControl.instance.addScore();
        } else if (gameObject.CompareTag ("Boss")) {
            levelController.instance.addScore();
        }

        Destroy (gameObject);
    }
}
