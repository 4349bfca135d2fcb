// Small replacement for EZ Camera Shake's CameraShakeInstance: sine noise.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public float Magnitude, Roughness;
        public Vector3 PositionInfluence = Vector3.one / 8, RotationInfluence = Vector3.one;

        // fadeRate < 0 while fading out.
        float fade = 1, fadeRate, tick;
        float[] phase = new float[12];

        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime)
        {
            Magnitude = magnitude;
            Roughness = roughness;
            if (fadeInTime > 0)
            {
                fade = 0;
                fadeRate = 1 / fadeInTime;
            }
            for (int i = 0; i < 12; i++)
            {
                phase[i] = Random.Range(0f, 2 * Mathf.PI);
            }
        }

        public void StartFadeOut(float seconds)
        {
            fadeRate = -1 / Mathf.Max(seconds, 0.0001f);
        }

        // Adds this frame's offsets; false when faded.
        public bool Step(float dt, ref Vector3 pos, ref Vector3 rot)
        {
            fade = Mathf.Clamp01(fade + fadeRate * dt);
            tick += dt * Roughness * 8;
            float s = Magnitude * fade;
            Vector3 p = PositionInfluence, r = RotationInfluence;
            pos += new Vector3(N(0) * p.x, N(1) * p.y, N(2) * p.z) * s;
            rot += new Vector3(N(3) * r.x, N(4) * r.y, N(5) * r.z) * s;
            return fadeRate >= 0 || fade > 0;
        }

        // Two sines per axis, within [-0.5, 0.5].
        float N(int i)
        {
            return 0.25f * (Mathf.Sin(tick * (1 + 0.1f * i) + phase[i]) + Mathf.Sin(tick * 1.7f + phase[i + 6]));
        }
    }
}
