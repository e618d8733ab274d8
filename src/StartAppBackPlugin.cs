using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape is the Android back key. If the StartApp wrapper returns false, the app
            // quits.
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
