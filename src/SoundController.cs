/*
 * Plays an object's sounds through its one AudioSource: a hit clip on impact, a friction clip
 * while touching, an activation clip on Activate, and a looping idle clip whenever the source is
 * silent. Every clip requires the player's sound setting. Update mutes the source while the level
 * is paused or while an idle clip exists but is disabled.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public AudioClip idleSound;
    public AudioClip hitSound;
    public AudioClip frictionSound;
    public AudioClip activationSound;
    public float hitVelocity = 1f;

    internal bool idleEnabled = true;

    public bool randomPitch = true;

    private AudioSource audioComponent;
    private Rigidbody2D body;

	void Start () {

        audioComponent = GetComponent<AudioSource>();

        if (randomPitch)
        {
            // Pitch falls in 0.8 to 1.0, e.g. Random.value 0.5 gives 0.9.
            audioComponent.pitch = Random.value * 0.2f + 0.8f;
        }

        // body stays null without a Rigidbody2D, so objects given hitSound or frictionSound need
        // one.
        if (GetComponent<Rigidbody2D>() != null)
        {
            body = GetComponent<Rigidbody2D>();
        }
	
	}

    void OnCollisionEnter2D(Collision2D coll) // звук удару
    {
        
        if (hitSound && PlayerData.Instance.Sound)
        {
            // A sound plays only when linear speed exceeds hitVelocity or spin exceeds 20 degrees
            // per second.
            if (body.velocity.magnitude > hitVelocity 
                || Mathf.Abs(body.angularVelocity) > 20)
            {
                audioComponent.clip = hitSound;
                audioComponent.loop = false;
                if (!audioComponent.isPlaying) // якщо вже не грає - грати далі
                {
                    audioComponent.Play();
                }
            }
        }
    }

    void OnCollisionStay2D(Collision2D coll) // звук тертя
    {

        if (frictionSound && PlayerData.Instance.Sound)
        {
            if (body.velocity.magnitude > hitVelocity
                || Mathf.Abs(body.angularVelocity) > 20)
            {
                audioComponent.clip = frictionSound;
                audioComponent.loop = false;
                if (!audioComponent.isPlaying) // якщо вже не грає - грати далі
                {
                    audioComponent.Play();
                }
            }
        }
    }

    public void Activate() // сенд-месседж активації (звучання активатора)
    {
        if (activationSound && PlayerData.Instance.Sound)
        {
            // Unmutes first, since Update may have muted the source for a disabled idle loop.
            audioComponent.mute = false;
            audioComponent.clip = activationSound;
            audioComponent.loop = false;
            audioComponent.Play();
        }
    }
	
	void Update () {

        if (PlayerData.Instance.Sound)
        {

            // Because this checks only isPlaying, the idle loop resumes as soon as a hit or
            // activation clip ends.
            if (idleSound && idleEnabled && !audioComponent.isPlaying) //звук у стані спокою
            {
                audioComponent.clip = idleSound;
                audioComponent.loop = true;
                audioComponent.Play();
            }

            if (LevelManager.Instance) // немає звуків, якщо на паузі
            {
                if (LevelManager.Instance.paused)
                {
                    audioComponent.mute = true;
                }
                else
                {
                    audioComponent.mute = false;
                }
            }

            // This runs after the pause check, so it silences every clip on the object. Torch
            // relies on this by clearing idleEnabled when unlit.
            if (idleSound && !idleEnabled)
                audioComponent.mute = true;
        }
        else
            audioComponent.mute = true;
        
	}
}
