/*
 * Plays win and fail clips on one AudioSource when sound is enabled. The Instance getter finds an
 * existing manager or builds one, and Awake keeps the first manager across scene loads while
 * destroying later duplicates.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip failSound;
    public AudioClip winSound;

    private AudioSource source;

   static SoundManager instance = null;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }

            if (instance == null)
            {
                var go = new GameObject("SoundManager");
                // The AudioSource is added before this component because AddComponent runs Awake
                // at once, and Awake reads the source.
                go.AddComponent<AudioSource>();
                instance = go.AddComponent(typeof(SoundManager)) as SoundManager;
                Debug.Log("Could not locate an SoundManager object. SoundManager was generated automatically.");
            }
            return instance;
        }
        // The setter does nothing, so only the getter assigns instance.
        private set { }
    }

	// Use this for initialization
	void Awake () 
    {
        DontDestroyOnLoad(this);

        // The count includes this object, so a second manager arriving with a new scene removes
        // itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        source = GetComponent<AudioSource>();
	}
	
	public void PlayWin() 
    {
        if (PlayerData.Instance.Sound)
        {
            source.clip = winSound;
            source.Play();
        }
	}

    public void PlayFail()
    {
        if (PlayerData.Instance.Sound)
        {
            source.clip = failSound;
            source.Play();
        }
    }
}
