using UnityEngine;

/// <summary>
/// Runs the door's key animation only while the player holds the key.
/// </summary>
public class LevelFinished : MonoBehaviour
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
        Key(); //Method handling key animation on the door
    }

    void Key()
    {
        if (PlayerControls.Instance.key)
        {
            anim.enabled = true;
        }
        else
        {
            anim.enabled = false;
        }
    }
}
