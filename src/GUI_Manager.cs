/*
 * Drives the menus and game modes: each button handler shows or hides panels, sets the arcade,
 * timeMode or practiceMode flags and sets activateShooting and Time.timeScale. Other scripts read
 * the mode through arcadeEnable and timeModeEnable and call GameOver. In turn, restart and return
 * to the menu reset BallCollisionWithCourt, Dives, GetMouseAxis and staticPlayers. Update routes
 * the Escape key by screen state and delays shooting after a resume, and high score screens read
 * the PlayerPrefs keys that BallCollisionWithCourt writes.
 */
using UnityEngine;
using UnityEngine.UI;


public class GUI_Manager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the other scripts reach the menu state only through this.
	/// </summary>
	public static GUI_Manager instance{get; private set;}
	
	// Attach This Script with the Canvas
	
	void Awake(){
		instance = this;
	}
	
	public GameObject goal;
	public GameObject life;
	public GameObject time;
	
	public Text topScoreArcade; // Display on High score Screen in arcade Score
	public Text topScoreTime;  // Display High score Time
	public Text ScoreonGameOver;  // display the Score of current play
	public Text GOverHighscore;
	public Text GOMode;

	public Text streaks;

	public Button  gotomain;
	 public GameObject buttonSoundOff;
	public GameObject pauseButton;

	public GameObject instructionButton;

	public GameObject image1;
	public GameObject image2;
	public GameObject image3;

	public GameObject instructions;
	/// <summary>
	/// Which of the three instruction images is showing; nextInstruction closes the panel when it
	/// reaches 4.
	/// </summary>
	int countNextImage;


	// Main Panel : First Panel
	public GameObject MainMenu; //This is main Panel where Image with level, play and highScore Setting and Quit buttons
	
	public GameObject GameModes;  // This panel Shows the game modes
	
	
	//High Score panel: THis Panel Shows only High Score with Buttons Like share and Main Menu
	public GameObject HighScore;
	
	// Pause:  This is displayed on pressing Escape
	public GameObject pausePanel;
	// GameOver
	public GameObject GOver;   // This panel Will Appear only if Gameover is true ie, when Life = 0 in Arcade Mode
						   // and when Time <= 0 in Time Mode

	public GameObject Quit;
	 
	/// <summary>
	/// Cleared whenever a panel covers the game and set when play starts, restarts or resumes.
	/// </summary>
	public bool activateShooting;
	 
				 
	public bool arcade;

	public bool timeMode;

	public bool practiceMode;

	public bool paused;
	public bool menuCheck;
	public bool highscore;
	public bool instrucCheck;

	/// <summary>
	/// Set by resume so that Update turns shooting back on after a two-second delay.
	/// </summary>
	public bool resumeEnable;

	/// <summary>
	/// GameOver is called every frame once the game ends, so this keeps the ad to the first call;
	/// every mode start and restart sets it again.
	/// </summary>
	public bool showadOnce;

	public float timeT;

	int GC_score;

	// Use this for initialization
	void Start () 
	{			 
		MainMenu.SetActive (true);
		Quit.SetActive(false);	
		GOver.SetActive(false);  // Make sure it is still no when starting
		GameModes.SetActive(false);
		pausePanel.SetActive(false);
		instructionButton.SetActive(false);
		activateShooting= false;   // Reseting this movement
		showadOnce = true;
		GOver.SetActive(false);
		HighScore.SetActive(false);	// Making false indicating it appears only when clicked on High sccore button
		pauseButton.SetActive(false);
		goal.SetActive(false);
		life.SetActive(false);
		time.SetActive(false);
		instructions.SetActive(false);
		resumeEnable = false;
		countNextImage = 1;
		menuCheck = true;
	}
	
	// First Button Actionas: Call when Clicked on Main Menu;
	public void GotoMainPanel()
	{
		// GoalCount and lifeCount are zeroed before resetArcadeTimeMode clears arcade, but both
		// happen in this one call, so BallCollisionWithCourt.Update never sees arcade with zero
		// lives.
		resetText();
		ScoreonGameOver.text = string.Empty;
		paused = highscore = false;
		menuCheck = true;
		BallCollisionWithCourt.instance.GoalCount = 0;
		BallCollisionWithCourt.instance.lifeCount = 0;
		GetMouseAxis.instance.ResetPositions();
		GUI_Manager.instance.resetArcadeTimeMode();
		staticPlayers.instance.resetPlayers();
		// Pausing sets the time scale to 0, so it is restored before the menu shows.
		Time.timeScale = 1;
		
		GOver.SetActive(false);
		instructions.SetActive(false);
		HighScore.SetActive(false);	// Making false indicating it appears only when clicked on High sccore button
		MainMenu.SetActive(true);
		GameModes.SetActive(false);
		pausePanel.SetActive(false);
		activateShooting= false;   // Reseting this movement
		pauseButton.SetActive(false);
		goal.SetActive(false);
		life.SetActive(false);
		time.SetActive(false);	
		topScoreTime.enabled = topScoreArcade.enabled = false;
		practiceMode = arcade = timeMode = false;
	}
	
	public void pause()
	{	
		soundManager.instance.stopCrowd();
		paused = true;
		activateShooting = false;
		resetText();
		// Update also holds the time scale at 0 for as long as the pause panel is active.
		Time.timeScale = 0;
		pausePanel.SetActive(true);
		instructionButton.SetActive(false);
		HighScore.SetActive(false);	// Making false indicating it appears only when clicked on High sccore button
		MainMenu.SetActive(false);
		GameModes.SetActive(false);
		pauseButton.SetActive(false);
		goal.SetActive(false);
		life.SetActive(false);
		time.SetActive(false);
		topScoreTime.enabled = topScoreArcade.enabled = false;
		AdsManager.Instance.ShowUnityAdmobHeyzap();
	}
	
	public void GameOver()
	{
		if(showadOnce)
		{
			AdsManager.Instance.ShowUnityAdmobHeyzap();
			showadOnce = false;
		}
		GOver.SetActive(true);
		paused = false;	
		// Practice mode sets neither label below, so they keep whatever they last showed.
		ScoreonGameOver.text = string.Empty + BallCollisionWithCourt.instance.GoalCount;
		
		
		if(arcade)
		{
			GOverHighscore.text = string.Empty + PlayerPrefs.GetInt("HighScoreArcade");
			GOMode.text = "Arcade";
		}		
		if(timeMode)
		{
			GOverHighscore.text = string.Empty + PlayerPrefs.GetInt("HighScoreTime");
			GOMode.text= "Time";
		}
		
		// The time scale is set back to 1 so the game over screen runs even if the game ended
		// while it was 0.
		Time.timeScale = 1;
		pausePanel.SetActive(false);
		activateShooting= false;   // Reseting this movement
		pauseButton.SetActive(false);
		goal.SetActive(false);
		life.SetActive(false);
		time.SetActive(false);
		topScoreTime.enabled = topScoreArcade.enabled = false;
		staticPlayers.instance.resetPlayers();
		
	}
	
	public void resume()
	{
		paused = false;
		Time.timeScale = 1;
		resumeEnable = true;
		pausePanel.SetActive(false);
		pauseButton.SetActive(true);
		soundManager.instance.playCrowd();
		goal.SetActive(true);
		// If timeT is below 2, resumeEnable stays true and Update turns shooting on once timeT
		// reaches 2 seconds.
		if(timeT >= 2f){
			activateShooting = true;
			resumeEnable = false;
		}
		topScoreTime.enabled = topScoreArcade.enabled = true;
		
		// Only the HUD element of the current mode is shown again.
		if(arcade)
		{
			life.SetActive(true);
		}
		else if(timeMode)
		{
			time.SetActive(true);
		}
		else if(practiceMode)
		{
			instructionButton.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Restarts whichever mode is active, practice otherwise, and sets the keeper back to the speed
	/// 15 and distance 40 that Dives.Start uses, along with the score, streak and milestone flags.
	/// </summary>
	public void restart()
	{
		paused =false;
		showadOnce = true;
		ScoreonGameOver.text = string.Empty;
		GOver.SetActive(false);
		goal.SetActive(true);
		if(arcade)
		{
			Arcade();
			pausePanel.SetActive(false);
			GetMouseAxis.instance.ResetPositions();
			BallCollisionWithCourt.instance.GoalCount = 0;
			Dives.instance.diveSpeed = 15;
			Dives.instance.diveDistance = 40;
		}
		else if(timeMode)
		{
			TimeMode();
			pausePanel.SetActive(false);
			GetMouseAxis.instance.ResetPositions();
			BallCollisionWithCourt.instance.GoalCount = 0;	
			Dives.instance.diveSpeed = 15;
			Dives.instance.diveDistance = 40;
		}		
		else
		{
			Level01();
			pausePanel.SetActive(false);
			GetMouseAxis.instance.ResetPositions();
			BallCollisionWithCourt.instance.GoalCount = 0;	
			Dives.instance.diveSpeed = 15;
			Dives.instance.diveDistance = 40;	
		}
		activateShooting = true;
		staticPlayers.instance.resetPlayers();
		BallCollisionWithCourt.instance.continuousgoals = 0;
		BallCollisionWithCourt.instance.bonusOnce3 = BallCollisionWithCourt.instance.bonusOnce5 = true;
	}
	
	// Call From MainMenu :Level Section  ( Arcade + Time +Practice)
	public void LevelPanel()
	{
		MainMenu.SetActive(false);
		GameModes.SetActive(false);
		activateShooting = false;
	}
	
	// Call From MainMenu :Mode  Section ( Play +Set) 
	public void modePanel()
	{
		GameModes.SetActive(true);
		MainMenu.SetActive(false);
		activateShooting = false;
	}
	
	public void gameSetting()
	{
		HighScore.SetActive(false);	// Making false indicating it appears only when clicked on High sccore button
		GameModes.SetActive(false);
		MainMenu.SetActive(false);
		activateShooting= false ;  
	}
	
	public void highScore()
	{
		// menuCheck is cleared and highscore set so Escape in Update returns from this panel to
		// the main menu.
		menuCheck = false;
		GameModes.SetActive(false);
		highscore = true;
		paused = false;
		MainMenu.SetActive(false);
        pauseButton.SetActive(false);
		activateShooting = false;
		HighScore.SetActive(true);
		topScoreArcade.text =string.Empty+ PlayerPrefs.GetInt("HighScoreArcade");
		topScoreTime.text = string.Empty + PlayerPrefs.GetInt("HighScoreTime");
		streaks.text = string.Empty + PlayerPrefs.GetInt ("Streak");
		goal.SetActive(false);
		life.SetActive(false);
		time.SetActive(false);
		topScoreTime.enabled = topScoreArcade.enabled = true;
		
		AdsManager.Instance.ShowUnityAdmobHeyzap();
	}
	
	public void Practice()
	{
		MainMenu.SetActive(false);
		pauseButton.SetActive(true);
		GameModes.SetActive(false);
		activateShooting= true;  //Statred Game..
		paused = false;
		menuCheck = false;
		pauseButton.SetActive(true);
	}
	
	// Practice mode
	public void Level01()
	{
		soundManager.instance.playCrowd();
		Time.timeScale = 1;
		GetMouseAxis.instance.getAxis=false;
		soundManager.instance.playCrowd();
		instructionButton.SetActive(true);
		MainMenu.SetActive(false);
		GameModes.SetActive(false);
		pauseButton.SetActive(true);
		goal.SetActive(true);
		activateShooting= true;
		// Each mode starter sets its own flag and clears the other two, so only one mode is on at
		// a time.
		practiceMode = true;
		arcade = timeMode = menuCheck = false;
		paused =false;
		showadOnce = true;
	}

	
		// Arcade mode only game part		
	public void Arcade()
	{
		soundManager.instance.playCrowd();
		GetMouseAxis.instance.getAxis=false;
		// Arcade always starts with three lives.
		BallCollisionWithCourt.instance.lifeCount = 3;
		soundManager.instance.playCrowd();
		MainMenu.SetActive(false);
		GameModes.SetActive(false);
		pauseButton.SetActive(true);
		activateShooting= true;
		goal.SetActive(true);
		life.SetActive(true);
		time.SetActive(false);
		arcade = true;
		timeMode = practiceMode = menuCheck = false;
		paused =false;
		Time.timeScale = 1;
		showadOnce = true;
	}
	
	public void yesButton()
	{
		Application.Quit();
	}
	public void noButton()
	{
		Quit.SetActive(false);
		MainMenu.SetActive(true);
		Time.timeScale = 1;
	}
	
	//Having Mute/UnMute method..
	
	public void muteAudioSound()
	{
		// A soundOnOff of 1 mutes and shows the sound-off button; any other value unmutes and
		// hides it.
		if (soundManager.instance.soundOnOff == 1)
		{    
			buttonSoundOff.SetActive(true);
			soundManager.instance.muteAudio();
		}
		else
		{			
			buttonSoundOff.SetActive(false);
			soundManager.instance.unmuteAudio();						
		}		
	}
	
	public void UnmuteAudioSound()
	{
		{			
			soundManager.instance.unmuteAudio();						
		}		
	}
	
	public void TimeMode()
	{
		soundManager.instance.playCrowd();
		// Time mode starts with 60 seconds, which goals and streak bonuses extend.
		GetMouseAxis.instance.timeCount = 60;
		GetMouseAxis.instance.getAxis=false;
		soundManager.instance.playCrowd();
		MainMenu.SetActive(false);
		pauseButton.SetActive(true);
		GameModes.SetActive(false);
		activateShooting= true;
		goal.SetActive(true);
		life.SetActive(false);
		time.SetActive(true);
		timeMode = true;
		arcade = practiceMode = menuCheck  = false;
		paused = false;
		Time.timeScale = 1;showadOnce = true;
	}
	
	public void Ibutton()
	{
		instrucCheck = true;
		// The game is frozen while the instructions are open, and the first of the three images is
		// shown.
		Time.timeScale = 0;
		soundManager.instance.playCrowd();
		countNextImage = 1;
		activateShooting = false;

		instructions.SetActive(true);
		image1.SetActive(true);
		image2.SetActive(false);
		image3.SetActive(false);
		AdsManager.Instance.ShowUnityAdmobHeyzap();
	}
	
	/// <summary>
	/// Steps 1 to 2 to 3; at 4 it closes the panel, resets the counter and unfreezes time.
	/// </summary>
	public void nextInstruction()
	{
		countNextImage++;
		
		if(countNextImage == 2)
		{
			image1.SetActive(false);
			image2.SetActive(true);
		}
		if(countNextImage == 3)
		{
			image2.SetActive(false);
			image3.SetActive(true);
		}
		if(countNextImage == 4)
		{
			instructions.SetActive(false);
			image3.SetActive(false);
			activateShooting = true;
			instrucCheck = false;
			countNextImage = 1;
			Time.timeScale = 1;
		}
	}
	
	public void Reload()
	{
		 PlayerPrefs.SetInt("GC_score",0);
		 MainMenu.SetActive(false);
         GameModes.SetActive(false);
         activateShooting= true;  
	}
	
	public bool arcadeEnable()
	{
		return arcade;
	}
	
	public bool timeModeEnable()
	{
		return timeMode;
	}
	
	/// <summary>
	/// Only clears arcade and time mode; GotoMainPanel clears practiceMode itself.
	/// </summary>
	public void resetArcadeTimeMode()
	{
		arcade = false;
		timeMode = false;
		PlayerPrefs.SetFloat("timeCount",0.0f);
	}
	
	void resetText()
	{
		BallCollisionWithCourt.instance.resetText();
	}
	
	void Update()
	{
		// Re-applied every frame so nothing can restart time while paused.
		if(pausePanel.activeSelf)
		{
			Time.timeScale = 0;
		}
		// Escape order: resume if paused, close the instructions, pause an active mode, open the
		// quit prompt from the main menu, or leave the high score panel.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(paused)
			{
				resume();
			}
			else if(instrucCheck){
			
				instructions.SetActive(false);
				instructionButton.SetActive(true);
				instrucCheck = false;
				activateShooting = true;
				Time.timeScale = 1;
			}
			else if(arcade || timeMode || practiceMode)
			{
				pause();
			
			}
			else if(menuCheck && !Quit.activeSelf)
			{
				Quit.SetActive(true);
				MainMenu.SetActive(false);
				AdsManager.Instance.ShowUnityAdmobHeyzap();
			}
			else if(highscore){
				HighScore.SetActive(false);
				MainMenu.SetActive(true);
				highscore = false;
				menuCheck = true;
			}
		}
		
		if(resumeEnable){
			timeT += Time.deltaTime;
			if(timeT >= 2f){
				activateShooting = true;
				resumeEnable = false;
			}
		}
	}
	
	public void share()
	{
		// The body is escaped with Uri.EscapeDataString so spaces and punctuation survive the
		// mailto link, which opens the default mail client.
		string scores = "Best arcade score: " + PlayerPrefs.GetInt("HighScoreArcade") + ", best time-mode score: " + PlayerPrefs.GetInt("HighScoreTime") + ", best streak: " + PlayerPrefs.GetInt("Streak");
		Application.OpenURL("mailto:?subject=My%20best%20scores&body=" + System.Uri.EscapeDataString(scores));
	}
	
	public void moreapps()
	{
		// Opens an external store page through the system's URL handler.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=BelbeRio&hl=en");
		
	}
}
