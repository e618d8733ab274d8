using UnityEngine;

/// <summary>
/// This class maneges GoalKeeper Movements and Animation transitions.
/// </summary>

public class OpponentMovement : MonoBehaviour 
{

    #region public class members

    //public variables
    //Vector3 member for position updation of the player.
    public Vector3 StartPos = Vector3.zero;
    public Vector3 EndPos = Vector3.zero;
    
    //Rigidbody variable for rigidbody instances of the player prefab 
        #region Rigidboodies
    public Rigidbody rb;
    /// <summary>
    /// Rigid body variable for ball
    /// </summary>
    public Rigidbody ball;
    #endregion
    //GameObject type variable for accessing child prefab for the player

    public GameObject player;
    //transform variable for changing object position
    private Transform change;

    #endregion

    #region class members
    //float to hold on the amount of time to act
    private float timeMove;
    //Player initial positions holding variable for GoalKeeper
    private Vector3 playerInitailPositions;
    //Animator to aggregate the player animator
    private Animator anim;
    //movement speed of the enemy to move along with the ball
    public int movementSpeed;
    /// <summary>
    /// AI goal keeper to apply the movement when the GoalKeeper Dives.
    /// </summary>
    private bool moveRight;
    private bool moveLeft;
    //Bool to intensify the position holding variables
    private bool PositionEnable;
    #endregion

    /// <summary>
    /// OpponentMovement instance
    /// </summary>
    public static OpponentMovement instance { get; private set; }

    /// <summary>
    /// Awake method is called right after the script loaded into the object initiate
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// For Assigning variables
    /// </summary>
    void Start()
    {
        //Accesing the animator of the player prefab
        anim = GetComponent<Animator>();
        //movement speed variable
        movementSpeed = 10;
        //Animator transition initialize
        anim.SetInteger("GoalKeeperState", 0);

        //Returns the GameObject world space position for playerInitialPositions vector
        playerInitailPositions = transform.position;

    }

   /// <summary>
   /// Used to manipulate with the transform component of any transform of the script
   /// Time based variables
   /// </summary>
    void Update()
    {
        #region PlayerMovement Input_Calls
        // Keyboard shortcuts for the dives. LeftArrow triggers rightAbove and RightArrow triggers
        // leftAbove, so the side is the opposite of the key name.
        if (Input.GetKeyUp(KeyCode.LeftArrow) == true)
        {
            rightAbove();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow) == true)
        {
            leftAbove();
        }
        if (Input.GetKeyUp(KeyCode.Keypad2) == true)
        {
            rightBelow();
        }
        if (Input.GetKeyUp(KeyCode.Keypad1) == true)
        {
            leftBelow();
        }
        if (Input.GetKeyUp(KeyCode.DownArrow) == true)
        {
            frontDown();
        }

        if (Input.GetKeyUp(KeyCode.Keypad4) == true)
        {
            moveLeft1();
        }

        if (Input.GetKeyUp(KeyCode.Keypad6) == true)
        {
            moveRight1();
        }

        #endregion

    }
    /// <summary>
    /// Methods for calling from the inspector of SKILL BUTTONS
    /// </summary>
    #region DIVE_CALL Methods
    public void rightAbove()
    {
        // Sets the dive state and returns it to idle 0 after 0.5 s. Invoke looks the method up by
        // name, so renaming GoalKeeperStatefun silently stops the reset.
        anim.SetInteger("GoalKeeperState", 1);
        Invoke("GoalKeeperStatefun", 0.5f);
    }
    public void leftAbove()
    {
        anim.SetInteger("GoalKeeperState", 2);
        Invoke("GoalKeeperStatefun", 0.5f);
    }
    public void rightBelow()
    {
        // Low dives use the separate DiveBelow parameter, whose idle value is 10, not 0.
        anim.SetInteger("DiveBelow", 11);
        // This string names the method GoalKeeperState, not the animator parameter.
        Invoke("GoalKeeperState", 0.5f);
    }

    public void leftBelow()
    {
        anim.SetInteger("DiveBelow", 12);
        Invoke("GoalKeeperState", 0.5f);
    }

   public void frontDown()
    {
        Debug.Log("Front Dive");
        anim.SetInteger("GoalKeeperState", 4);
        // The front dive returns to idle sooner, after 0.4 s.
        Invoke("GoalKeeperStatefun", 0.4f);
    }

    public void moveRight1()
    {
        anim.SetInteger("GoalKeeperState", 5);
        Invoke("GoalKeeperStatefun", 0.5f);
    }
        public void moveLeft1()
    {
        anim.SetInteger("GoalKeeperState", 6);
        Invoke("GoalKeeperStatefun", 0.5f);
    }
   #endregion

    #region STATE_RESET Methods
    public void GoalKeeperStatefun()
    {
        anim.SetInteger("GoalKeeperState", 0);
    }
    /// <summary>
    /// Resets only DiveBelow and leaves GoalKeeperState as it is.
    /// </summary>
    public void GoalKeeperState()
    {
        anim.SetInteger("DiveBelow", 10);
    }
#endregion
}
