/*
 * Animates a pop-up each time it is enabled: it jumps to startPos and eases toward endPos while
 * growing. Once both durations have passed, it switches itself off.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

    public Transform startPos;
    public Transform endPos;
    public float posDuration;

    Vector3 orignalScale;

    public float scaleResize;
    public float scaleDuration;

    float startTime;

    private void Start()
    {
        // Start runs after the first OnEnable, so the scale captured here is restored by OnDisable
        // each time the pop-up hides.
        orignalScale = new Vector3();
        orignalScale = gameObject.transform.localScale;
        gameObject.transform.position = startPos.position;
        startTime = Time.time;

    }

    void OnDisable()
    {
        gameObject.transform.localScale = orignalScale;
    }
    void OnEnable()
    {
        gameObject.transform.position = startPos.position;
        startTime = Time.time;
    }

    void LateUpdate()
    {

        if ((Time.time - startTime) < posDuration)
        {
            // Lerping from the current position by deltaTime closes a fraction of the remaining
            // gap each frame, so the motion slows as it nears endPos.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, endPos.position, Time.deltaTime);
        }

        if ((Time.time - startTime) < scaleDuration)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, gameObject.transform.localScale * scaleResize, Time.deltaTime);
        }

        // Deactivating triggers OnDisable, which restores the scale, and the next activation
        // restarts from startPos.
        if ((Time.time - startTime) > posDuration && (Time.time - startTime) > scaleDuration)
        {
            gameObject.SetActive(false);
        }

    }
   
    
}
