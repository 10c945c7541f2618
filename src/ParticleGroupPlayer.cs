/*
 * Plays every ParticleSystem found on the direct children together, with an optional delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleGroupPlayer : MonoBehaviour
{
    private List <ParticleSystem> particles;

    private void Start()
    {
        particles = new List <ParticleSystem>();

        foreach(Transform child in transform)
        {
            // A child without a ParticleSystem adds a null entry to the list.
            particles.Add(child.GetComponent <ParticleSystem>());
        }
    }

    public void PlayParticles(float delay = 0.0f)
    {
        // Goes through Invoke by method name, so renaming Play breaks the delayed call;
        // PlayParticles called before Start finds no list.
        Invoke("Play", delay);
    }

    private void Play()
    {
        foreach(var particle in particles)
        {
            particle.Play();
        }
    }
}
