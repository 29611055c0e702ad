using UnityEngine;


using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

	/// <summary>
	/// Static, so other scripts can read the pause state; LoadMenu resets it through Resume.
	/// </summary>
	public static bool GameIsPaused = false;

	public GameObject pauseUI;

	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)){

			if(GameIsPaused){

				Resume();

			} else{

				Pause();

			}

		}
		
	}

	public void Resume(){

		pauseUI.SetActive(false);

		Time.timeScale = 1f;

		GameIsPaused = false;

	}

	void Pause(){

		pauseUI.SetActive(true);

		// A timeScale of 0 stops Time.time and physics, which freezes every timer in the enemy
		// scripts while paused.
		Time.timeScale = 0f;

		GameIsPaused = true;

	}

	public void LoadMenu(string sceneName){

		Debug.Log("Loading menu..");

		Resume();	//so the loaded scene does not start frozen

		SceneManager.LoadScene(sceneName);

	}

}
