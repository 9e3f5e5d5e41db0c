using UnityEngine;

public class death : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes this object; nothing in this class calls it.
    /// </summary>
    void Death()
    {
        Destroy(this.gameObject);
    }
}
