/*
 * Drives a spawned totem: it caches its animator, body and audio, keeps the sound volume at
 * Music.instance.sfxVolume, plays the sound when it enters a ground-tagged trigger, shakes the
 * camera while on the ground, and turns kinematic after half a second of steady ground contact
 * until it leaves the ground again. Death destroys the object.
 */
using UnityEngine;

public class spell1 : MonoBehaviour
{
    public Animator anim;
    private Rigidbody2D rigid;
    bool onGround;
    float shakeTimer;
    float kindelai = .5f;
    private AudioSource icedTotemSound;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();
        icedTotemSound = GetComponent<AudioSource>();
    }

    void Update()
    {
        icedTotemSound.volume = Music.instance.sfxVolume;

        // shakeTimer never resets, so the shaking lasts half a second of ground time in all.
        if (shakeTimer < .5f && onGround)
        {
            shakeTimer += Time.deltaTime;
            Caméra.Instance.ShakeCamera(.02f, .05f);
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "ground")
        {
            icedTotemSound.Play();
            onGround = true;

        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "ground")
        {
            onGround = true;
            kindelai -= Time.deltaTime;

            if (kindelai < 0)
            {
                rigid.isKinematic = true;
            }

        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "ground")
        {
            onGround = false;
            rigid.isKinematic = false;
            kindelai = .5f;
        }
    }

    public void Death()
    {
        Destroy(gameObject);
    }
}
