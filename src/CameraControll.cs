/*
 * Snaps the rig to a given transform's pose and, while zoomed, turns it each frame by the mouse
 * axes in its own space; resetPos restores the pose recorded in Start and stops the turning.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour {

    public bool isZoomView;

    private Vector3 startPosition;
    private Quaternion startRotation;

    // Remembers the rig's pose for resetPos.
    void Start () {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    // While zoomed, the drag turns the rig (degrees).
    void Update () {
        if (isZoomView)
        {
            transform.Rotate(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0);
        }
    }

    public void zoomToArrow(Transform t)
    {
        transform.position = t.position;
        transform.rotation = t.rotation;
        isZoomView = true;
    }

    public void resetPos()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
        isZoomView = false;
    }
}
