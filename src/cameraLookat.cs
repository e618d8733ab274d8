/*
 * Turns this object every frame to face the object tagged goalPost.
 */
using UnityEngine;

public class cameraLookat : MonoBehaviour {

    void Update () 
	{
        gameObject.transform.LookAt(GameObject.FindGameObjectWithTag("goalPost").transform);
    }
}
