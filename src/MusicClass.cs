using UnityEngine;

/// <summary>
/// Holds the music's AudioSource so the cutscene can stop it.
/// </summary>
public class MusicClass : MonoBehaviour {

    //Stops the music playing on this object
    public void StopMusic() {

        GetComponent<AudioSource>().Stop();
    }
}
