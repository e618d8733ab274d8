/*
 * Holds the message objects shown for shot outcomes; each public method switches one of them on.
 * Nothing in this class switches them off again. The static instance lets other scripts raise a
 * message without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;




public class PopMessages : MonoBehaviour {

    public GameObject goalShow;
    public GameObject CGoal3;
    public GameObject CGoal5;
    public GameObject missShot;
    public GameObject pole;
    public GameObject saved;
    public GameObject skillShot;
    public GameObject close;

	/// <summary>
	/// Assigned in Awake, so callers must run after this component has woken.
	/// </summary>
	public static PopMessages instance 
	{
		get;
		private set;
	}
	void Awake () 
	{
		instance = this;
	}
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void goalStraight()
    {
        goalShow.SetActive(true);
    }
    
    public void consective3() {
        CGoal3.SetActive(true);
    }

    public void consective5() {
        CGoal5.SetActive(true);
    }

    public void skillGoalShot() {
        skillShot.SetActive(true);
    }

    public void missShotByPlayer()
    {
        missShot.SetActive(true);
    }

    public void savedByKeeper()
    {
        saved.SetActive(true);
    }

    public void poleHit()
    {
        pole.SetActive(true);
    }

    public void closeToGoal()
    {
        close.SetActive(true);
    }


}
