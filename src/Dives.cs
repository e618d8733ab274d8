/*
 * Moves the goalkeeper. When a shot arms it, Update compares the ball's position with the keeper's
 * each frame and, once the ball is within diveDistance, picks one OpponentMovement dive from the
 * ball's side and height. Sideways dives then slide the keeper at diveSpeed for one second, and
 * 2.5 seconds later playerReset walks an off-centre keeper back. BallCollisionWithCourt raises
 * diveSpeed and diveDistance as goals come, GUI_Manager restores them on restart, and arrow and
 * keypad keys trigger the same slides by hand.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dives : MonoBehaviour 
{
	public static Dives instance{get; private set;}
	
	void Awake(){
		instance = this;
	}
	
	public Rigidbody player;
	public Rigidbody ball;
	
	/// <summary>
	/// Slide speed in units per second, and the z gap at which the keeper reacts.
	/// </summary>
	public int diveSpeed;
	public int diveDistance;
	bool PositionEnable;
	bool walkOnce;
	
	Vector3 StartPos;
	Vector3 EndPos;	
	public bool diveL;
	public bool diveR;
	public bool diveEnable;
	public bool playerReset;
	
	public bool diveOnce;
	
	public float timet;
	public float timeT2;
	
	public int playerMovementFactor;
	
	Vector3 startPos;   // To store player Start Position
	
	void Start()
	{
		// Saved for resetPlayerPositions.
		startPos = transform.position;
		diveL=diveR=false;
		diveSpeed = 15;
		diveDistance = 40;
		
		playerReset = false;
		timeT2 = 0;
		walkOnce = false;
		playerMovementFactor = 1;
	}
	
	void Update()
	{
		// Return walk: after 2.5 seconds a keeper at x of 5 or more slides left and one at -5 or
		// less slides right, with the walk animation started once through walkOnce.
		if(playerReset)
		{
			timeT2 += Time.deltaTime;
			if(timeT2 >= 2.5f)
			{
				if(player.position.x >= 5)
				{
					leftMovement();
					if(walkOnce)
					{
						OpponentMovement.instance.moveLeft1();
						walkOnce = false;
					}
				}
				if(player.position.x <= -5)
				{
					rightMovement();
					if(walkOnce)
					{
						OpponentMovement.instance.moveRight1();
						walkOnce = false;
					}
				}
			}
		}
		// Tracking must be on through getBallPosition and diveEnable must be set; whenever the
		// ball is in range diveEnable is cleared, so the keeper dives at most once per arming.
		if(PositionEnable && diveEnable)
		{	
			playerReset = true;
			walkOnce = true;
			// With the keeper at z 100, a ball at z 65 and diveDistance 40, the gap is 35, so the
			// dive is chosen.
			if((player.position.z - ball.position.z)<=diveDistance)
				{
					if(ball.position.x > -50f && ball.position.x < 50f)
					{
					// A low ball in the middle that has not passed the keeper gets a front dive
					// with no sideways slide.
					if(ball.position.x >= -5f && ball.position.x <= 5f && ball.position.y <= 25 && ball.position.z <= player.position.z && diveEnable)
					{
						if(diveEnable)
						{
							OpponentMovement.instance.frontDown();
							diveEnable = false;
						}
					}
						// Left Below
					else if(player.position.x < ball.position.x && diveEnable && ball.position.y <= 15)
					{
						if(diveEnable)
						{
							diveEnable= false;
							OpponentMovement.instance.rightBelow();
							diveR = true;
							timet = 0;
						}
					}
						
					// right Below
					else if(player.position.x > ball.position.x && diveEnable && ball.position.y <= 15)
					{
						if(diveEnable)
						{
							diveEnable= false;
							OpponentMovement.instance.leftBelow();
							diveL = true;
							timet = 0;
						}
					}
			
					// right Above
					else if(player.position.x > ball.position.x && diveEnable && ball.position.y >= 15 && ball.position.y <= 35)
					{
						if(diveEnable)
						{
							diveEnable = false;
							OpponentMovement.instance.rightAbove();
							diveL = true;
							timet = 0;
						}
					}
					
					// Left Above
					else if(player.position.x < ball.position.x && diveEnable && ball.position.y >= 15 && ball.position.y <= 35)
					{
						if(diveEnable)
						{
							diveEnable = false;
							OpponentMovement.instance.leftAbove();
							diveR = true;
							timet = 0;
						}
					}
					diveEnable = false;
				}
			}
		}
		
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			diveL = true;
			timet = 0;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			diveR = true;
			timet = 0;
		}
		if(Input.GetKeyUp(KeyCode.Keypad1))
		{
			diveL = true;
			timet = 0;
		}
		if(Input.GetKeyUp(KeyCode.Keypad2))
		{
			diveR = true;
			timet = 0;
		}
		if(Input.GetKeyUp(KeyCode.Keypad4))
		{
			diveL = true;
			timet = 0;
		}
		if(Input.GetKeyUp(KeyCode.Keypad6))
		{
			diveR = true;
			timet = 0;
		}
		
		if(diveL)
		{
			leftMovement();
		}
		if(diveR)
		{
			rightMovement();
		}
	}
	
	/// <summary>
	/// Turns ball tracking on or off for the dive check in Update.
	/// </summary>
	public void getBallPosition(bool value)
	{
		PositionEnable = value;
	}
	
	public void resetPlayerPositions()
	{
		player.transform.position = startPos;
	}
	
	/// <summary>
	/// timet is zeroed when a dive starts, so the slide lasts one second; at diveSpeed 15 the
	/// keeper moves about 15 units.
	/// </summary>
	void leftMovement()
	{
		timet += Time.deltaTime; 
		transform.Translate(Vector3.left * Time.deltaTime *diveSpeed);
		if(timet >= 1)
		{
			diveL = false;
		}
	}
	
	void rightMovement()
	{
		timet += Time.deltaTime; 
		transform.Translate(Vector3.right * Time.deltaTime *diveSpeed);
		if(timet >= 1)
		{
			diveR = false;
		}
	}
}
