/*
 * Fades this sprite toward half transparency while the player is inside its trigger, and back
 * toward opaque after they leave. Alpha changes at one unit per second.
 */
using UnityEngine;

public class makeMeRed : MonoBehaviour
{
    bool nowChange;
    private SpriteRenderer spriteRend;
    float delai = 1f;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (nowChange)
        {
            spriteRend.color = new Color(spriteRend.color.r, spriteRend.color.g, spriteRend.color.b,delai);
            // The check comes before the step, so alpha can end slightly past a limit. For
            // example, 0.51 minus a 0.02 frame gives 0.49, and then it stops.
            if (delai >= 0.5 )
            {
                delai -= Time.deltaTime;
            }
        }else
        {
            spriteRend.color = new Color(spriteRend.color.r, spriteRend.color.g, spriteRend.color.b, delai);
            // delai starts at 1, so outside the trigger it can climb to just over 1 and then holds
            // there.
            if (delai <= 1)
            {
                delai += Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            nowChange = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            nowChange = false;
        }
    }
}
