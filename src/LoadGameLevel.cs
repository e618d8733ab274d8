/*
 * Scene-loading button handlers. Each loader sets the GC_score preference to 0 and then opens a
 * scene by name. The three game loaders open the same scene, BackToMain first resets the arcade
 * time mode, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Class for Load game level action
/// </summary>
public class LoadGameLevel : MonoBehaviour {

    public void BackToMain()
    {
        GUI_Manager.instance.resetArcadeTimeMode();
        PlayerPrefs.SetInt("GC_score", 0);
        Application.LoadLevel("MainScreen");
    }

  	public void loadLevel() {
        PlayerPrefs.SetInt("GC_score", 0);
        Application.LoadLevel ("Kick Flick");
	}


    public void loadLevelPractice()
    {
        PlayerPrefs.SetInt("GC_score", 0);
        Application.LoadLevel("Kick Flick");
    }

    public void loadLevel01()
    {
        PlayerPrefs.SetInt("GC_score", 0);
        Application.LoadLevel("Kick Flick");
    }
   


    public void loadLevelsScreen()
    {
        PlayerPrefs.SetInt("GC_score", 0);
        Application.LoadLevel("Levels");
    }

    public void Exit(){
		Debug.Log ("Quit");
		Application.Quit ();
	}
}
