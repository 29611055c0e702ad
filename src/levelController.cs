using UnityEngine;

/// <summary>
/// Counts the level's score of Enemy and Boss kills and shows it, as GameControl does.
/// </summary>
public class levelController : GameControl {

    public static new levelController instance;     //Lets enemies add to the level score

    void Awake() {

        instance = this;
    }
}
