using UnityEngine;
using UnityEngine.SceneManagement;


public class backPressExit : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
	void LateUpdate () 
	{
	    // Quits on release of Escape, which is the Android back key. Application.Quit does nothing
	    // in the editor.
	    if (Input.GetKeyUp (KeyCode.Escape))
        {
            Application.Quit();

        
        }

        
	}
}
