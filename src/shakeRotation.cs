/*
 * Starts a camera shake through the CameraShaker singleton and, every frame while one exists, sets
 * it to rotation-only shaking with magnitude 1 and roughness 0.2. stopShakeRotation fades it out
 * over one second and needs doShakeRotation to have run first, since shake is null until then.
 */
using EZCameraShake;
using UnityEngine;

public class shakeRotation : MonoBehaviour
{
    CameraShakeInstance shake;
    public float maxShakeRotation = 1f;

    // Use this for initialization
    void Start()
    {
    }

    public void doShakeRotation()
    {


        shake = CameraShaker.Instance.StartShake(1f, 0f, 0f);

    }

    public void stopShakeRotation()
    {
        shake.StartFadeOut(1f);
    }


    // Update is called once per frame
    void LateUpdate()
    {

        if (shake != null)
        {
            shake.RotationInfluence = new Vector3(1.5f, 1.5f, 0);
            shake.Magnitude = 1f;
            shake.Roughness = 0.2f;
            shake.PositionInfluence = new Vector3(0.0f, 0.0f, 0);
        }

    }
}
