using UnityEngine;

/// <summary>
/// Freezes this animation while the player stands in the trigger and restarts it when they leave.
/// </summary>
public class animSpeed : MonoBehaviour
{
    private Animator anim;
    

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            anim.speed = 0;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            anim.speed = 1;
        }
    }
}
