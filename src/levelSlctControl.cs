/*
 * Reads the saved PlayerLevel integer once in Start and locks every level button above it by
 * disabling its Button component and setting its paired label to "RRRR". Each branch locks one
 * button fewer than the branch before it. For example, PlayerLevel 2 locks lvl4, lvl5 and lvl6 and
 * leaves lvl2 and lvl3 usable. A value of 5 or more, or below 0, matches no branch and locks
 * nothing.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class levelSlctControl : MonoBehaviour
{   
    //Buttons
    public Button lvl2;
    /// <summary>
    /// Start pairs each Text with the Button declared just before it, so b1 goes with lvl2 and b3
    /// goes with lvl6.
    /// </summary>
    public Text b1;
    public Button lvl3;
    public Text l2;
    public Button lvl4;
    public Text b2;
    public Button lvl5;
    public Text l3;
    public Button lvl6;
    public Text b3;
    // Start is called before the first frame update
    void Start()
    {   
        //First time loading game
        if (PlayerPrefs.GetInt ("PlayerLevel") == 0) {

            // GetInt also returns 0 when the key was never saved, and this call stores that 0.
            PlayerPrefs.SetInt("PlayerLevel",0);
            
            // Here enabled is this script's own flag, which is true while Start runs, so the
            // button component is set to false.
            lvl2.GetComponent<Button>().enabled = !enabled;
            b1.text = "RRRR";
            lvl3.GetComponent<Button>().enabled = !enabled;
            l2.text = "RRRR";
            lvl4.GetComponent<Button>().enabled = !enabled;
            b2.text = "RRRR";
            lvl5.GetComponent<Button>().enabled = !enabled;
            l3.text = "RRRR";
            lvl6.GetComponent<Button>().enabled = !enabled;
            b3.text = "RRRR";
            
        }
        //Level 2 Unlocked
        else if (PlayerPrefs.GetInt ("PlayerLevel") == 1) {
            
            lvl3.GetComponent<Button>().enabled = !enabled;
            l2.text = "RRRR";
            lvl4.GetComponent<Button>().enabled = !enabled;
            b2.text = "RRRR";
            lvl5.GetComponent<Button>().enabled = !enabled;
            l3.text = "RRRR";
            lvl6.GetComponent<Button>().enabled = !enabled;
            b3.text = "RRRR";
            
        }//level 3 unlocked
        else if (PlayerPrefs.GetInt ("PlayerLevel") == 2) {
            
            lvl4.GetComponent<Button>().enabled = !enabled;
            b2.text = "RRRR";
            lvl5.GetComponent<Button>().enabled = !enabled;
            l3.text = "RRRR";
            lvl6.GetComponent<Button>().enabled = !enabled;
            b3.text = "RRRR";
            
        }
        //level 4 unlocked
        else if (PlayerPrefs.GetInt ("PlayerLevel") == 3) {
            
            lvl5.GetComponent<Button>().enabled = !enabled;
            l3.text = "RRRR";
            lvl6.GetComponent<Button>().enabled = !enabled;
            b3.text = "RRRR";
            
        }
        // level 5 unlocked
        else if (PlayerPrefs.GetInt ("PlayerLevel") == 4) {
            
            lvl6.GetComponent<Button>().enabled = !enabled;
            b3.text = "RRRR";
            
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
