using UnityEngine;

public class playerLookatball : MonoBehaviour {

	void Start () {
        // Turns toward the ball only once, at start. It needs an object tagged "ball".
        gameObject.transform.LookAt(GameObject.FindGameObjectWithTag("ball").transform);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
