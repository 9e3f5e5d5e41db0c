/*
 * Shows this sprite 2 seconds after the player enters its trigger and hides it 1.6 seconds after
 * they leave, resetting both timers.
 */
using UnityEngine;

public class showme : MonoBehaviour
{
    bool showMe;
    private SpriteRenderer spriteRend;
    float delai = 2f;
    float delai2 = 1.6f;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (showMe)
        {
            delai -= Time.deltaTime;
            if(delai <= 0)
            {
                spriteRend.enabled = true;
            }
        }else
        {
            // Outside the trigger this timer repeats. Every 1.6 s it hides the sprite and restores
            // both timers, which also clears any partial wait from inside.
            delai2 -= Time.deltaTime;
            if (delai2 <= 0)
            {
                spriteRend.enabled = false;
                delai = 2f;
                delai2 = 1.6f;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            showMe = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            showMe = false;
        }
    }
}
