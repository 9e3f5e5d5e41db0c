/*
 * A pickup. When the player touches it and the game is not paused, it sets PlayerControls.key.
 * Over 0.5 seconds its alpha fades from 0.5 to 0 while it rises, and then it destroys itself.
 */
using UnityEngine;

public class key : MonoBehaviour
{
    bool nowDie;
    private SpriteRenderer spriteRend;
    private AudioSource keySound;
    float delai = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        keySound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        keySound.volume = Music.instance.sfxVolume;
        if (!PauseMenu.Instance.gamePaused && nowDie)
        {
            // key is set later in this same block, so the sound starts only on the first frame. If
            // the player already held a key, the sound never plays.
            if (!PlayerControls.Instance.key)
            {
                keySound.Play();
            }
            spriteRend.color = new Color(spriteRend.color.r, spriteRend.color.g, spriteRend.color.b, delai);
            // The rise per frame is delai/25, so it shrinks as the timer falls. The first frame
            // moves up 0.02 units.
            transform.position = new Vector3(transform.position.x, transform.position.y + delai/25, transform.position.z);

            
            
            delai -= Time.deltaTime;
            PlayerControls.Instance.key = true;
            if (delai <= 0)
            {


                Destroy(this.gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            nowDie = true;
        }
    }
}
