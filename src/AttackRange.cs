using UnityEngine;

/// <summary>
/// Tells myEnnemie each physics step that the player is in range, and tells it once that they are
/// not when they leave.
/// </summary>
public class AttackRange : MonoBehaviour
{
    private bool playerInRange;
    [SerializeField] private GameObject myEnnemie;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // SendMessage looks up PlayerInRange by name, so renaming it breaks this silently.
            myEnnemie.SendMessage("PlayerInRange", true);
        } 
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            myEnnemie.SendMessage("PlayerInRange", false);
        }
    }
}
