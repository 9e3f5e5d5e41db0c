/*
 * Counts a three-second timer down each frame and sets the animator's "fire" flag once it reaches
 * zero. Wait puts the timer back to 3, and Fire spawns a Bullet at bulletTransform with this
 * object's scale.
 */
using UnityEngine;

public class IceBall : MonoBehaviour
{
    private bool fire;
    public Animator anim;
    [SerializeField] private Transform bulletTransform;
    [SerializeField] private GameObject Bullet;
    float wait = 3f;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        wait -= Time.deltaTime;
        if (wait <= 0) { fire = true; }else { fire = false;  }
        if (fire)
        {
            anim.SetBool("fire", true);
        }
        else
        {
            anim.SetBool("fire", false);
        }
    }
    void Wait()
    {
        wait = 3;
    }
    void Fire()
    {
        GameObject tmpBullet = Instantiate(Bullet);
        tmpBullet.transform.position = bulletTransform.position;
        tmpBullet.transform.localScale = transform.localScale;
        // The sign of the x scale becomes the bullet's direction, because bullet multiplies dir by
        // its speed. For example, a sprite flipped to x = -1 fires to the left.
        tmpBullet.GetComponent<bullet>().dir = transform.localScale.x;
    }
}
