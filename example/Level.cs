/*
 * Builds one level out of bare objects: a level manager, a sound manager with win and fail clips,
 * a Player-tagged drone with an inactive explosion child, a rope set to 4 elements between the
 * drone's body and the cargo's, and a landing place wired to a result window that starts hidden.
 * The public fields hand these parts to a caller, who runs frames through Host and reads Result
 * once the window has been shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: one level as its scene would hold it, with blank placeholders for art and
/// sound.
/// </summary>
public class Level
{
    public LevelManager manager;
    public SoundManager soundManager;
    public HeliController drone;
    public GameObject explosion;
    public GameObject jointPrefab;
    public Rope rope;
    public Cargo cargo;
    public EndPlace endPlace;
    public ResultWindow window;

    public Level()
    {
        manager = Make("LevelManager").AddComponent<LevelManager>();

        var sounds = Make("SoundManager");
        sounds.AddComponent<AudioSource>();
        soundManager = sounds.AddComponent<SoundManager>();
        soundManager.winSound = new AudioClip();
        soundManager.failSound = new AudioClip();

        var heli = Make("Drone", "Player");
        heli.AddComponent<Rigidbody2D>();
        heli.AddComponent<AudioSource>();
        heli.AddComponent<SoundController>().activationSound = new AudioClip();
        heli.AddComponent<SpriteRenderer>();
        heli.AddComponent<Animator>();
        heli.AddComponent<DistanceJoint2D>();
        explosion = Make("Explosion", "Untagged", heli);
        explosion.SetActive(false);
        drone = heli.AddComponent<HeliController>();
        drone.explosion = explosion;
        drone.heliDestroyed = new Sprite();

        var prefabs = Make("Prefabs");
        // The joint prefab sits under this inactive object, so Host's frames skip its scripts and
        // physics, while Instantiate's clone is a root with activeSelf still true and does run.
        prefabs.SetActive(false);
        jointPrefab = Make("RopeJoint", "Rope", prefabs);
        jointPrefab.AddComponent<Rigidbody2D>();
        jointPrefab.AddComponent<DistanceJoint2D>();
        jointPrefab.AddComponent<CircleCollider2D>();
        jointPrefab.AddComponent<LineRenderer>();
        jointPrefab.AddComponent<RopeElement>();

        var box = Make("Cargo", "Cargo");
        box.transform.position = new Vector3(0f, -2f, 0f);
        box.AddComponent<Rigidbody2D>();
        cargo = box.AddComponent<Cargo>();

        rope = Make("Rope").AddComponent<Rope>();
        rope.elements = 4;
        rope.jointTarget = heli.GetComponent<Rigidbody2D>();
        rope.connectedTarget = box.GetComponent<Rigidbody2D>();
        rope.jointPrefab = jointPrefab;
        rope.cargoRope = true;

        var place = Make("EndPlace", "EndPlace");
        place.transform.position = new Vector3(6f, -3f, 0f);
        Make("PlaceRect", "Untagged", place).transform.localPosition = new Vector3(0f, 0.5f, 0f);
        endPlace = place.AddComponent<EndPlace>();
        var resultWindow = Make("ResultWindow");
        Make("Score", "Untagged", resultWindow).AddComponent<Text>();
        resultWindow.SetActive(false);
        window = endPlace.resultWindow = resultWindow.AddComponent<ResultWindow>();
    }

    /// <summary>
    /// Null while the window is hidden; after Show it is the text that Show wrote into the first
    /// Text below the window, which is the score.
    /// </summary>
    public string Result => window.gameObject.activeSelf ? window.GetComponentInChildren<Text>().text : null;

    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        // SetParent keeps the world position, so PlaceRect's later local offset counts from the
        // place: with the place at (6, -3, 0) it ends at (6, -2.5, 0).
        g.transform.SetParent(parent?.transform);
        return g;
    }
}
