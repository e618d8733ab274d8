/*
 * Controls three extra players that stay hidden at start and are switched on at set goal totals.
 * The whole object turns to face the ball every frame. ResetPositions in GetMouseAxis calls
 * staticPlayerPos on each new ball placement, and resetPlayers hides all three again.
 */
using UnityEngine;

public class staticPlayers : MonoBehaviour {

    public GameObject Player1;
    public GameObject Player2;
    public GameObject Player3;

    public Rigidbody P1;
    public Rigidbody P2;
    public Rigidbody P3;

    public Rigidbody ball;
    float ballRandomX;

    public static staticPlayers instance
    {
        get;
        private set;
    }

    void Awake()
    {
        instance = this;
    }

    void Start () {
        Player1.SetActive(false);
        Player2.SetActive(false);
        Player3.SetActive(false);
	}
	
	void Update () {
        // Searches by tag every frame, so an object tagged ball must exist or the lookup fails.
        gameObject.transform.LookAt(GameObject.FindGameObjectWithTag("ball").transform);
    }

    public void staticPlayerPos() {

        // Only totals of exactly 3, 6 and 8 goals switch on a player. An activated player stays
        // active until resetPlayers is called.
        if (BallCollisionWithCourt.instance.GoalCount == 3)
        {
            Player1.SetActive(true);
        }

        else if (BallCollisionWithCourt.instance.GoalCount == 6)
        {
            Player2.SetActive(true);
        }

        else if (BallCollisionWithCourt.instance.GoalCount == 8)
        {
            Player3.SetActive(true);
        }
    }

    public void resetPlayers() {
        Player1.SetActive(false);
        Player2.SetActive(false);
        Player3.SetActive(false);
    }

    public void getBallX(float x)
    {
        ballRandomX = x;
    }

    
  
}
