using UnityEngine;

public class Sigh : MonoBehaviour
{
    private bool playerInSigh;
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
            myEnnemie.SendMessage("PlayerInSigh", true);
        } 
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            myEnnemie.SendMessage("PlayerInSigh", false);
        }
    }
}
