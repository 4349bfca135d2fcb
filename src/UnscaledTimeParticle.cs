/*
 * Keeps a particle system moving in real time while Time.timeScale is below 0.6 by stepping it
 * with unscaled delta time.
 */
using UnityEngine;


public class UnscaledTimeParticle : MonoBehaviour
{
  public  ParticleSystem particle;
    // Use this for initialization
   
    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Update()
    {

        if (Time.timeScale < 0.6f)
        {
            particle.Simulate(Time.unscaledDeltaTime, true, false);
        }

       
    }

}
