using UnityEngine;

public class autoDisable : MonoBehaviour {
    public float disableTime = 2;

    // Use this for initialization
    void OnEnable(){
        // Runs on every enable, so each activation hides the object again after disableTime
        // seconds.
        Invoke("InActive", disableTime);
    }
	// Update is called once per frame
	void Update () {
		
	}

    void active()
    {
        gameObject.SetActive(true);
    }

    void InActive()
    {
        gameObject.SetActive(false);
    }
}
