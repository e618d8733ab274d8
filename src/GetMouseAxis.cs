/*
 * Turns a touch swipe into a shot on the ball's Rigidbody. While GUI_Manager allows shooting,
 * FixedUpdate records the touch path into SwipeAxis and, when the finger lifts after more than
 * five samples, ShootinitialForce turns the path and its duration into an impulse plus a sideways
 * curl and a downward dip. FixedUpdate applies those two for a while after the shot, and
 * ResetPositions puts the ball on a new random spot four seconds later. ResetPositions also resets
 * state on BallCollisionWithCourt, Dives and staticPlayers, so those singletons must exist first.
 */
using UnityEngine;

using System;

using UnityEngine.UI;

public class GetMouseAxis : MonoBehaviour {
	
	public float thrust;
	public Rigidbody rb;
	public float ballRandomX;
	public Vector3 Force_XYZ = Vector3.zero;
	public Vector3 goalPoint;
	public Vector3 ballPont;
    public Rigidbody camera;
    public Rigidbody player;
    public Vector3 minXYZForce;
    public Vector3 maxXYZForce;
    Vector3 targetDir;
    public Vector2 minMaxCurlPower;
    public Vector2 minMaxdipPower;
    public Vector3 SwipeSpeed;
    public float SwipeTime =0.1f;
    public float StartTime;
    public float EndTime;
    public Vector3[] SwipeAxis = new Vector3[200];

    public string count;
    public Text countText;
    public Text axisText;
    public Text Lifes;
    public Text Score;
    public Text GoalIndicator;
    public Text timeText;
    public bool hitOnce;
    public bool getAxis;
    bool axisEnable;
    bool ShootEnable;
    public bool swipeEnable;
    public bool CountSumOfX;
    public bool shootApplied;
    public bool DipED;
    public int counter;
    int playerLife;
    int tCount;
    int playerLifeCount;
    public float CurlPower;
    float dipForce;
    float dipTime;
    float timeC;
    float timeT;
    public float timeCount;


    /// <summary>
    /// Set in Awake so other scripts can reach this component; if several exist, the last one to
    /// wake is the one stored.
    /// </summary>
    public static GetMouseAxis instance { get; private set; }

    void Awake()
    {
        instance = this;
    }


    void Start () {
		setCount ();

		hitOnce = true;
        getAxis = false;
		Force_XYZ = Vector3.zero;
		// Very large mass and drag keep the ball still until a shot switches them to normal
		// values.
		rb.drag = 50000;
		rb.mass = 50000;
		rb.angularDrag = 50000;
        dipForce = 0;
        CurlPower = 0;
        shootApplied = false;
        GUI_Manager.instance.resetArcadeTimeMode();
        ResetPositions();
        axisEnable = true;
    }

    void Update()
    {
        // The countdown stops once timeCount drops below 1, because the cast truncates: 1.4 still
        // counts down, 0.98 does not.
        if (GUI_Manager.instance.timeModeEnable() && (int)timeCount >= 1)
        {
            timeCount = timeCount - Time.deltaTime;
            timeText.text = " " + timeCount.ToString("F2");
        }
        else
        {

        }

    }

    void ShootinitialForce()
    {

       
        axisEnable = false;
        BallCollisionWithCourt.instance.reset();
        Dives.instance.getBallPosition(true);

        PlayerPrefs.SetInt("playerLifeCount", 1);
        // SwipeTime serves first as the swipe duration and later, in FixedUpdate, as the countdown
        // for the curl force.
        SwipeTime = (EndTime - StartTime);

        // count is read from thrust before thrust is recomputed below, so the label shows the
        // value from the previous shot.
        count = thrust.ToString ();
		setCount ();
        // Sideways distance uses the sample a tenth of the way into the swipe and vertical
        // distance uses the last one: with 50 samples, x is SwipeAxis[5]-SwipeAxis[0] and y is
        // SwipeAxis[49]-SwipeAxis[0].
        targetDir = new Vector3(SwipeAxis[counter/10].x - SwipeAxis[0].x, SwipeAxis[counter - 1].y - SwipeAxis[0].y , 0);
        thrust = targetDir.y/SwipeTime;
        if (thrust < 0)
        { thrust *= -1; }
       
        // Trace: 400 px upward in 0.2 s on a 1000 px screen gives thrust 2000, y 40 (percent of
        // screen height) and z 200 (half the raw y, read before y is rescaled). Below, z is
        // multiplied by thrust and each axis is clamped to minXYZForce and maxXYZForce.
        targetDir = new Vector3(targetDir.x, (targetDir.y * 100 / Screen.height), targetDir.y/2);

        Debug.Log(targetDir.y + "Y_FORCE");
        Force_XYZ = new Vector3(Mathf.Clamp(targetDir.x,  minXYZForce.x, maxXYZForce.x), Mathf.Clamp(targetDir.y, minXYZForce.y,maxXYZForce.y), Mathf.Clamp(targetDir.z * thrust, minXYZForce.z, maxXYZForce.z));
        
         
        Debug.Log("FORCE INITIAL ::" + Force_XYZ);
        // hitOnce lets the impulse be applied only once per ball placement; ResetPositions sets it
        // back to true.
        if (hitOnce == true) {
			rb.drag = 0;
			rb.mass = 1;
			rb.angularDrag = 0.5f;
			soundManager.instance.play ();
            shootApplied = true;
			rb.AddForce (Force_XYZ, ForceMode.Impulse);
			hitOnce = false;
             
        }

        //Swipe enable to apply curlForce
        swipeEnable = true;

        #region CURl_POWER

        // ShootinitialForce only runs with more than five samples, so this test always holds here.
        if (counter / 4 < counter)
        {
            
            // a is the sideways movement over the first quarter of the swipe and b is the movement
            // over the rest. With 40 samples, a=30 and b=120 give (120-30)/1.5 = 60 before
            // clamping.
            float a = SwipeAxis[counter / 4].x - SwipeAxis[0].x;
            float b = SwipeAxis[counter - 1].x - SwipeAxis[counter / 4].x;
            CurlPower = (b - a);
            CurlPower = CurlPower / 1.5f;
            CurlPower = Mathf.Clamp(CurlPower, minMaxCurlPower.x, minMaxCurlPower.y);

        }

        #endregion

        #region FORCE Y

        // Once the shot is applied hitOnce is false. A curl of 500 scales the dip by 2, while a
        // curl below 250 uses the fixed factor 1.2; the result is then clamped.
        if ((Math.Abs(CurlPower) / 250) >= 1 && !hitOnce)
        {
            dipForce = Force_XYZ.y * (Math.Abs(CurlPower) / 250);

        }

        else
        {

            dipForce = Force_XYZ.y * 1.2f;
            
        }

        dipForce = Mathf.Clamp(dipForce, minMaxdipPower.x, minMaxdipPower.y);
        #endregion 
    }

    void FixedUpdate()
    {
        if (GUI_Manager.instance.activateShooting) 
        {
            showAxis();
            

            #region SWIPE_AXIS_INPUT_STATES

            if (Input.touchCount > 0)
            {
                // Each step, while any finger is down, Force_XYZ first holds the first touch
                // position and is replaced below while a swipe is being recorded.
                Force_XYZ = new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, Input.touches[0].position.y);
             
                // A touch phase lasts one frame, and a frame may have no physics step: a finger down
                // starts the swipe even when its Began went by, and a finger gone ends it.
                if (Input.touches[0].phase != TouchPhase.Ended && !getAxis && axisEnable)
                {
                    getAxis = true;
                    StartTime = Time.time;
                }
                if (getAxis == true) {
					// Holds at most 200 samples; later positions of a long swipe are dropped.
					if (counter < SwipeAxis.Length) {

					    Force_XYZ = new Vector3(Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.y);

                        SwipeAxis[counter] = Force_XYZ;
						++counter;
					}
				}
            }

                // Testing touchCount == 0 first keeps Input.touches[0] from being read when there
                // are no touches. Swipes of five samples or fewer are discarded rather than shot.
                if (getAxis && (Input.touchCount == 0 || Input.touches[0].phase == TouchPhase.Ended))
                {
                    EndTime = Time.time;
                    getAxis = false;
                    if (counter > 5)
                    {
                        ShootinitialForce();
                    }
                    else
                    {
                        clearArray();
                    }
                }

            
            #endregion
            #region CURL_FORCE
            // Curl keeps pushing sideways each physics step until the remaining swipe time falls
            // to 0.2 s, so a 0.5 s swipe curls for about 0.3 s. swipeEnable stays false until a
            // shot is made.
            if (swipeEnable == true && SwipeTime > 0.2)
            {
                SwipeTime = SwipeTime - Time.deltaTime;
                rb.AddForce(CurlPower, 0, 0);
                CountSumOfX = false;
               
            }
            //ALTERNATE CALL FOR CHECKING whether DIp is present or not called from the script BallCollisionWithCourt.cs
            DipED = BallCollisionWithCourt.instance.DisableDip();
            // The dip is pushed down each step for as long as BallCollisionWithCourt's DisableDip
            // returns true.
            if(DipED == true)
            rb.AddForce(0, -dipForce, 0);
            #endregion


            if (Input.GetButtonUp("Jump"))
            {
                ResetPositions();
            }


            #region RESET_BALL_POINTS

            // About four seconds after a shot, the ball is placed again automatically.
            if ( shootApplied == true)
            {
                timeT += Time.deltaTime;

                if (timeT >= 4f)
                {
                        ResetPositions();
                        timeT = 0;
                }

                               
            }
            #endregion


        }
        
    }


    void setCount() {
        countText.text = count;
    }
    
    void showAxis()
    {
        Lifes.text = "Life " + BallCollisionWithCourt.instance.lifeCount;
		Score.text = " " + BallCollisionWithCourt.instance.Goals();

    }

    void SwipeDisable() {
        swipeEnable = false;
    }

    /// <summary>
    /// Zeroes only the samples in use and then restarts recording at index 0.
    /// </summary>
    public void clearArray() {
        for (int i = 0 ; i < counter; i++) {
            Force_XYZ = Vector3.zero;
            SwipeAxis[i] = Force_XYZ;
        }
        counter = 0;
    }

    public void ResetPositions() {
        
            rb.drag = 50000;
            rb.mass = 50000;
            rb.angularDrag = 50000;
            // The ball lands at a random x in [-60, 60] and z in [-100, 100], at height 1.8, with
            // the camera 26 units up at the same x and z.
            Vector3 ballRandomPos = new Vector3(UnityEngine.Random.Range(-60f, 60f), 0, UnityEngine.Random.Range(-100f, 100f));
            rb.transform.position = new Vector3(ballRandomPos.x, 1.8f, ballRandomPos.z);
            rb.transform.localEulerAngles = new Vector3(0,0,0);
            camera.transform.position = new Vector3(ballRandomPos.x, 26, ballRandomPos.z);
            GoalIndicator.text = " ";
			timeT = 0;
			hitOnce = true;
            axisEnable = true;
            DipED = true;
            SwipeDisable();
            Force_XYZ = Vector3.zero;
            dipForce = 0;
            CurlPower = 0;
			Force_XYZ = Vector3.zero;
	        shootApplied = false;
            getAxis = false;
            staticPlayers.instance.staticPlayerPos();
            BallCollisionWithCourt.instance.shootApplied(shootApplied);
            BallCollisionWithCourt.instance.bonusTime = false;
            BallCollisionWithCourt.instance.checkOnce = false;
            BallCollisionWithCourt.instance.DipDisable = true;
            Dives.instance.getBallPosition(false);
            Dives.instance.diveEnable = true;
            Dives.instance.playerReset = false;
            Dives.instance.timeT2 = 0;
            Dives.instance.resetPlayerPositions();
            clearArray();
            soundManager.instance.whistlePlay();

        Vector3 heading = rb.transform.position - Dives.instance.player.transform.position;
        Vector3 direction = heading.normalized; // This is now the normalized direction.

        Debug.DrawLine(rb.transform.position, rb.transform.position + direction * 100, Color.red, Mathf.Infinity);
        
    }
   


}
