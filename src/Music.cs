using UnityEngine;

/// <summary>
/// Persistent music object: the first one survives scene loads and later copies destroy themselves.
/// </summary>
public class Music : MonoBehaviour 
{

    public static Music instance;
    public AudioSource music;
    public float sfxVolume;

    void Awake ()
    {
        // Called before the duplicate check, so a duplicate is also marked persistent just before
        // it is destroyed.
        DontDestroyOnLoad(this);

        //Check if instance already exist
        if (instance == null)
            //If not, set instance to this
            instance = this;

        //If instance already exist:
        else
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of Music.
            DestroyObject(gameObject);
    }

    // Use this for initialization
    void Start ()
    {
        SaveNLoad.LoadSettings();
        // Checked so that Start does not restart a track that is already playing.
        if (!music.isPlaying)
        {
            music.Play();
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
