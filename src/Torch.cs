/*
 * Switches a torch's particle flame and idle sound on or off together. selfActive sets the
 * starting state. Activate moves to the opposite of that starting state and Deactivate back to it,
 * so repeated calls keep a fixed state rather than toggling.
 */
using UnityEngine;

public class Torch : MonoBehaviour
{
    public bool selfActive;

    SoundController soundContr;
    ParticleSystem particles;

    void Start()
    {

        // The SoundController is optional; every later use checks soundContr first.
        if (GetComponent<SoundController>())
        {
            soundContr = GetComponent<SoundController>();
        }

        // Requires a ParticleSystem on this object or a child, since every path calls Play or Stop
        // on it.
        particles = GetComponentInChildren<ParticleSystem>();


        if (selfActive)
        {
            particles.Play();
            if (soundContr)
            {
                // Setting idleEnabled lets SoundController start its idle loop; clearing it makes
                // SoundController mute the source.
                soundContr.idleEnabled = true;
            }
        }

        else
        {
            particles.Stop();
            if (soundContr)
            {
                soundContr.idleEnabled = false;
            }
        }
    }

    public void Activate()
    {
        if (selfActive)
        {
            particles.Stop();
            if (soundContr)
            {
                soundContr.idleEnabled = false;
            }
        }
        else
        {
            particles.Play();
            if (soundContr)
            {
                soundContr.idleEnabled = true;
            }
        }
    }

    public void Deactivate() //деактив працює навпаки
    {
        if (selfActive)
        {
            particles.Play();
            if (soundContr)
            {
                soundContr.idleEnabled = true;
            }
        }
        else
        {
            particles.Stop();
            if (soundContr)
            {
                soundContr.idleEnabled = false;
            }
        }
    }

}
