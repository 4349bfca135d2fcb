using UnityEngine;

public class rotateAround : MonoBehaviour
{

    public Transform rotatingObject;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Turns 2 degrees per frame around local X, so the spin speed follows the frame rate.
        rotatingObject.Rotate(Vector3.right, 2);
    }
}
