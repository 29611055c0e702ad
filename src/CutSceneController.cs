using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves through three texts on a click or Return, and also by itself every 10 seconds; the third
/// step loads Main.
/// </summary>
public class CutSceneController : MonoBehaviour {

    public GameObject text1;        //text description 1 reference
    public GameObject text2;        //text description 2 reference
    public GameObject text3;        //text description 3 reference
    private int clickCount;         //Amount of clicks made to transition scene
    private float nextMenu;         //Time until new scene

    private void Awake() {
        // Measured from Awake; the first automatic step comes 10 seconds after the scene starts.
        nextMenu = Time.time + 10;  //sets timer for next button click
    }

    void Start () {
        // Needs an object tagged Music with MusicClass, or this throws.
        MusicClass _mScript = GameObject.FindGameObjectWithTag("Music")
                          .GetComponent<MusicClass>();
        _mScript.StopMusic();
    }
    

    void Update () {

        if (Input.GetButtonDown ("Fire1") || Input.GetKeyDown (KeyCode.Return)) {
            clickCount++;
        }

        goNext(); 
        checkClicks();

    }

    //follows the cutscene along with each click
    void checkClicks() {

        //switches off text and switches text on
        if (clickCount == 1) {
            text1.SetActive (false);
            text2.SetActive (true);   
        }
        else if (clickCount == 2) {
            text2.SetActive (false);
            text3.SetActive (true);
        } 
        else if (clickCount >= 3) {
            // clickCount stays at 3 or more, so LoadScene is called every frame until the scene
            // changes.
            SceneManager.LoadScene ("Main");
        }

    }
    //sets timer count to automatically go to next scene
    void goNext() {

        if (Time.time >= nextMenu) {

            nextMenu = Time.time + 10;          //timer sets new scene transition
            clickCount++;
        }
    }
         
}
