using UnityEngine;

/// <summary>
/// Flicker: the animation plays at 5x for duree, then freezes for delai. Both are redrawn from 0.1
/// to 0.5 s after each cycle.
/// </summary>
public class animSpeedAuto : MonoBehaviour
{
    private Animator anim;
    float duree = 0.5f, delai = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        duree -= Time.deltaTime;
        if (duree <= 0)
        {
            anim.speed = 0;
            delai -= Time.deltaTime;
            if (delai <= 0)
            {
                duree = Random.Range(0.1f, 0.5f);
                delai = Random.Range(0.1f, 0.5f);
            }
        }
        else { anim.speed = 5; }
        
    }
}
