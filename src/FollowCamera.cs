using UnityEngine;

public class FollowCamera : MonoBehaviour {

    public Transform followObject;
    public bool isCamActive;

    // How far behind and above followObject the camera sits.
    private float back = 2f;
    private float up = 0.5f;

    // Runs after the followed object moved this frame.
    void LateUpdate () {
        if (isCamActive && followObject != null)
        {
            Follow();
        }
    }

    public void Follow()
    {
        transform.position = followObject.position - followObject.forward * back + Vector3.up * up;
        transform.LookAt(followObject);
    }
}
