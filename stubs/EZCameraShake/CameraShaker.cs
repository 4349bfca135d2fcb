// Small replacement for EZ Camera Shake's CameraShaker: only the calls this game makes.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        List<CameraShakeInstance> shakes = new();
        Vector3 restPos;
        Quaternion restRot;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            restPos = transform.localPosition;
            restRot = transform.localRotation;
        }

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            var s = new CameraShakeInstance(magnitude, roughness, fadeInTime);
            shakes.Add(s);
            return s;
        }

        // Rest pose plus all live shakes; faded ones are dropped.
        void Update()
        {
            Vector3 pos = Vector3.zero, rot = Vector3.zero;
            shakes.RemoveAll(s => !s.Step(Time.deltaTime, ref pos, ref rot));
            transform.localPosition = restPos + pos;
            transform.localRotation = restRot * Quaternion.Euler(rot);
        }
    }
}
