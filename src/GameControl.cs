using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the score of Target kills and shows it on a UI text.
/// </summary>
public class GameControl : MonoBehaviour {

    public static GameControl instance;     //Lets enemies add to the score
    public Text scoreText;                  //Gets score text on canvas UI
    private int score;                      //Kills made

    void Awake() {

        instance = this;
    }

    //Adds one kill to score and shows it
    public void addScore() {

        score++;
        scoreText.text = "Score: " + score;
    }
}
