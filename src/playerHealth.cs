using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks player health on a UI slider; the player is destroyed when it runs out.
/// </summary>
public class playerHealth : MonoBehaviour {

    public float maxHealth;                 //Sets player health
    private float currentHealth;            //Sets player health to down amount
    private bool dead;                      //Player is dead
    public Slider healthSlider;             //Gets slider on canvas UI

    void Start() {

        currentHealth = maxHealth;

        healthSlider.maxValue = maxHealth;
        healthSlider.value = maxHealth;
    }

    //Makes player lose health when an enemy hits it
    public void addDamage (float damage){

        currentHealth -= damage;

        //Updates above slider
        healthSlider.value = currentHealth;

        //If player is dead
        if (currentHealth <= 0 && !dead) {

            dead = true;

            Destroy (gameObject);
        }
    }
}
