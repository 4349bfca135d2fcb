using UnityEngine;

public class PreviewCamera : MonoBehaviour {

    public Transform targetObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Runs in LateUpdate so it faces the target after the target moves this frame.
        transform.LookAt(targetObject);  
	}
}
