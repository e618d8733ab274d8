/*
 * Tracks how each shot ends by watching what the ball hits, then scores, grades and penalises the
 * shot once it has settled. Net, keeper and post collisions and trigger entries into bonus,
 * near-miss and goal zones each claim an outcome flag, and popupCheckOnce lets only the first
 * claim of a shot stand. A goal through the goal zone raises GoalCount and the streak, stores high
 * scores in PlayerPrefs, speeds up the keeper through Dives and adds time in time mode. After
 * shootApplied(true), Update waits three seconds, takes a life if no goal was scored, shows one
 * PopMessages message and rearms the flags for the next shot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallCollisionWithCourt: MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so if several instances exist the last one to wake is the one other scripts
	/// reach.
	/// </summary>
	public static BallCollisionWithCourt instance{ get; private set; }
	
	void Awake(){
		instance = this;
	}
	
	public bool flag;
	public Rigidbody rb;
	int GC_score;
	/// <summary>
	/// Goals in the current run; GUI_Manager shows it on game over and sets it back to 0 on restart
	/// or on return to the menu.
	/// </summary>
	public int GoalCount;
	public int life;
	/// <summary>
	/// Lives in arcade mode: starts at 3, ScoreMinus lowers it, a skill goal raises it back toward
	/// 3, and Update ends the game when it reaches 0 with arcade on.
	/// </summary>
	public int lifeCount;
	
	/// <summary>
	/// Lets only one goal count per shot: cleared when the goal zone is entered and set again when
	/// Update settles the shot.
	/// </summary>
	bool GoalCheck;
	/// <summary>
	/// Set when a goal is counted; ScoreMinus takes a life only while this is false.
	/// </summary>
	bool Trigger;  //indicator for Ball passed on Keeper
	bool Keeper;	//indicator for Ball passed on Keeper
	
	/// <summary>
	/// Seconds since the shot was applied; the shot is settled at 3.
	/// </summary>
	float timeCheck;
	
	public bool popupsMiss;
	public bool popupPoll;
	public bool PopupExcellent;
	public bool popupClose;
	public bool popupSaved;
	public bool Goal;
	public bool popupBoolCheck;
	/// <summary>
	/// Only the first outcome of a shot may set its flag; reset() rearms this.
	/// </summary>
	public bool popupCheckOnce;
	/// <summary>
	/// Each streak milestone fires once, until a miss outcome or restart sets these back to true.
	/// </summary>
	public bool bonusOnce3;
	public bool bonusOnce5;
	
	public bool bonusTime;
	public bool shootApp;
	public bool checkOnce;
	
	public Text Score;
	public Text GoalIndicator;
	
	public bool DipDisable;
	
	int goals;
	int HighScoreArcade;
	int HighScoreTime;
	int Streak;
	public int continuousgoals;
	
	void Start()
	{
		DipDisable =true;
		GoalCheck = true;
		Trigger = false;
		lifeCount =3;
		life = 3;
		bonusTime = false;
		checkOnce = false;
		Goal = false;
		
		// Miss is the default outcome, so a shot that touches nothing ends as a miss.
		popupsMiss = true;
		popupCheckOnce = true;
		bonusOnce3 = bonusOnce5 = true;
		
		Streak = 0;
		continuousgoals = 0;
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Touching any net part means the ball is already in the goal, so swipe input is stopped
		// by message and the recorded input is cleared.
		if((col.gameObject.name == "BackNet") || (col.gameObject.name  == "BackNetSupport") || (col.gameObject.name == "TopNet") || (col.gameObject.name == "LeftNet") || (col.gameObject.name == "RightNet")|| (col.gameObject.name == "TopNetSupport"))
		{
			GameObject.Find("FreeKickManager").SendMessage("SwipeDisable");
			DipDisable = false;
			GetMouseAxis.instance.clearArray();
		}
		else if(col.gameObject.tag == "OpponentPlayer")
		{			
			// A keeper touch is graded as a save only if no other outcome was claimed earlier in
			// this shot.
			if(popupCheckOnce)
			{
				popupSaved = true;
				popupsMiss = popupPoll = PopupExcellent = popupClose = false;
				popupCheckOnce = false;
			}
			
			Debug.Log("Collision with keeper");			
			GetMouseAxis.instance.clearArray();				
		}
		// Checked apart from the net and keeper branches, but popupCheckOnce still keeps a post
		// hit from overriding an earlier outcome.
		if( col.gameObject.name == "LeftPoll" || col.gameObject.name  == "RightPoll" || col.gameObject.name  == "TopPoll" )
		{
			if(popupCheckOnce)
			{
				popupPoll = true;
				popupsMiss = popupSaved = PopupExcellent = popupClose = false;
				popupCheckOnce = false;
			}
		}
	}
	void OnTriggerEnter(Collider  coli)
	{
		// A bonus zone marks a skill shot and sets bonusTime, which a goal later in the same shot
		// turns into 5 seconds instead of 3 in time mode.
		if((coli.gameObject.name == "BonusCollider1") || (coli.gameObject.name == "BonusCollider2") || (coli.gameObject.name == "BonusCollider3"))
		{
			if(popupCheckOnce)
			{
				PopupExcellent = true;
				popupsMiss = popupSaved = popupPoll = popupClose = false;
				popupCheckOnce = false;
			}
			
			Debug.Log("Bonus ::::::::::::::::::::::::::::::::::::::::");
			bonusTime = true;
		}
		
		if( coli.gameObject.tag =="CloseCollider")
			{
				if(popupCheckOnce)
				{
					popupClose = true;
					popupsMiss = popupPoll = PopupExcellent = popupSaved = false;
					popupCheckOnce = false;
				}
				
				Debug.Log ("Collision with keeper");				
				GetMouseAxis.instance.clearArray();
			}
			
		// Ball Passed from Goal part
		if(coli.gameObject.name == "GoalDetector")  
		{
			GetMouseAxis.instance.clearArray();
			popupBoolCheck = true;
			popupSaved = false;
			DipDisable = false;
			
			// Repeated entries into the goal zone during one shot are ignored after the first.
			if(GoalCheck)
			{
				GoalCount++;
				continuousgoals++;
				Debug.Log("continuousgoals"+continuousgoals);
				// PlayerPrefs.GetInt returns 0 for a missing key, so the first goal of any run
				// sets a record on a fresh install.
				if(continuousgoals > PlayerPrefs.GetInt("Streak")) 
				{
					PlayerPrefs.SetInt("Streak",continuousgoals);
				}
				Trigger = true;
				checkOnce = true;
				popupsMiss=false;
				Goal = true;
				soundManager.instance.goalPlay();
				// Every second goal raises speed and distance by 5 while they are at most 65 and
				// 100, so they stop at 70 and 105; from 15 and 40, goal 2 gives 20 and 45.
				if(GoalCount%2 == 0 && (Dives.instance.diveSpeed <= 65)){
					
					Dives.instance.diveSpeed += 5;
				}
				if(GoalCount%2 == 0 && (Dives.instance.diveDistance <= 100)){
					
					Dives.instance.diveDistance += 5;
				}
			}
			
			// Each high score is stored only while its own mode is active.
			if(GoalCount >  PlayerPrefs.GetInt("HighScoreArcade") && GUI_Manager.instance.arcade)
			{
				PlayerPrefs.SetInt("HighScoreArcade",GoalCount);
			}
			if(GoalCount >  PlayerPrefs.GetInt("HighScoreTime") && GUI_Manager.instance.timeMode)
			{
				PlayerPrefs.SetInt("HighScoreTime",GoalCount);
			}
			
			// checkOnce limits the time bonus to one per goal: 5 seconds after a bonus zone, 3
			// otherwise; bonusTime is then cleared so it cannot carry into the next shot.
			if(GUI_Manager.instance.timeModeEnable() && bonusTime && checkOnce){
				GetMouseAxis.instance.timeCount += 5;
				soundManager.instance.goalPlay();
				checkOnce = false;
			}
			if(GUI_Manager.instance.timeModeEnable() && !bonusTime && checkOnce){
				GetMouseAxis.instance.timeCount += 3;
				soundManager.instance.goalPlay();
				checkOnce = false;
			}
			GoalCheck = false;
			Debug.Log ("Goal Count at Collision "+GoalCount);
			bonusTime=false;
		}
		else
		{
		}
	}
	/// <summary>
	/// Runs when a shot settles and takes a life only if no goal was scored, never going below 0.
	/// </summary>
	void ScoreMinus()
	{
		if( !Trigger && lifeCount > 0) //For Arcade Mode
		{
			lifeCount = lifeCount - 1;
			Trigger = false;
		}
	}
	
	public bool DisableDip()
	{
		return DipDisable;
	}
	
	/// <summary>
	/// Passing true starts the three-second settle countdown in Update; Trigger is cleared for the
	/// new shot.
	/// </summary>
	public void shootApplied(bool value)
	{
		shootApp = value;
		Trigger = false;
	}
	
	public int Goals()
	{
		return GoalCount;
	}
	void updateScore()
	{
	}
	
	void Update()
	{
		// Both checks repeat each frame while they hold, so GameOver is called every frame until
		// the mode flags change.
		if(GUI_Manager.instance.arcadeEnable() && lifeCount <= 0 )
		{
			GUI_Manager.instance.GameOver();
		}
		
		// The timer is cast to int, so 0.6 seconds left already counts as 0 and ends the game.
		if(GUI_Manager.instance.timeModeEnable() && (int)GetMouseAxis.instance.timeCount <= 0)
		{
			GUI_Manager.instance.GameOver();
		}
		
		if(Input.GetButtonUp("Jump"))
		{
			Debug.Log("shoot at update after Space" + shootApp);
		}
		
		if(shootApp)
		{
			timeCheck += Time.deltaTime;
			if(timeCheck >= 3f)
			{
				ScoreMinus();
				timeCheck = 0;
				shootApp = false;
				GoalCheck = true;
				Trigger = false;
				
				// The else-if chain shows exactly one message per shot; the streak milestones come
				// first, so a third or fifth straight goal shows the streak message and adds 5 or
				// 10 seconds in time mode.
				if(continuousgoals == 3 && bonusOnce3)
				{
					PopMessages.instance.consective3();
					Debug.Log ("Consective 3 "+continuousgoals);
					bonusOnce3 = false;
					if(GUI_Manager.instance.timeModeEnable())
					{
						GetMouseAxis.instance.timeCount += 5;
					}
				}
				
				else if(continuousgoals == 5 && bonusOnce5)
				{
					PopMessages.instance.consective5();
					bonusOnce5 = false;
					if(GUI_Manager.instance.timeModeEnable())
					{
						GetMouseAxis.instance.timeCount += 10;
					}
				}
				
				else if(popupPoll && !popupBoolCheck)
				{
					PopMessages.instance.poleHit();
					popupBoolCheck = false;
					
					continuousgoals = 0;
					bonusOnce3 = bonusOnce5 = true;
				}
				else if(PopupExcellent && popupBoolCheck)
				{
					if(lifeCount <3 && GUI_Manager.instance.arcadeEnable() )
					{
						lifeCount++;
						popupBoolCheck = false;
					}
					PopMessages.instance.skillGoalShot();
				}
				else if(popupSaved && !popupBoolCheck)
				{	
					PopMessages.instance.savedByKeeper();
					bonusOnce3 = bonusOnce5 = true;
					continuousgoals = 0;
				}
				else if(popupBoolCheck)
				{
					PopMessages.instance.goalStraight();
				}
				else if(popupClose && !popupBoolCheck)
				{
					PopMessages.instance.closeToGoal();
					bonusOnce3 = bonusOnce5 = true;
					continuousgoals = 0;
				}
				else if(popupsMiss && !popupBoolCheck)
				{
					PopMessages.instance.missShotByPlayer();
					bonusOnce3 = bonusOnce5 = true;
					continuousgoals = 0;
				}
	 		}
	 	}
	}
	
	/// <summary>
	/// Prepares the next shot: clears all outcome flags, restores the miss default, rearms
	/// popupCheckOnce and, through shootApplied(true), starts the settle countdown.
	/// </summary>
	public void reset()
	{
		popupsMiss = popupPoll = PopupExcellent = popupClose = popupSaved = Goal = popupBoolCheck = false;
		shootApplied(true);
		popupsMiss = true;
		PopupExcellent = false;
		popupClose = false;
		popupPoll = false;
		popupSaved = false;
		popupCheckOnce = true;
		Goal = false;
		popupBoolCheck = false;
	}
	
	/// <summary>
	/// Blanks both labels; GUI_Manager calls this when pausing and when returning to the menu.
	/// </summary>
	public void resetText()
	{
		Score.text = " ";
		GoalIndicator.text = " ";
	}
}
