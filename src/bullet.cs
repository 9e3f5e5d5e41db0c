/*
 * Moves a projectile sideways at a speed drawn once from speedx, in the direction given by dir.
 * Each frame it checks a box between pointA and pointB against the player and level-limit layers.
 * The first overlap sets impact. A player hit also applies a damage value drawn from dmg with this
 * bullet's element. Death destroys the object.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{

    private Animator anim;
    private Rigidbody2D rigid;
    public float dir;
    [SerializeField]private float[] dmg;
    private float damage;
    [SerializeField]private float[] speedx;
    private float speed;
    private bool impact;
    [SerializeField] private LayerMask player, LevelLimit;
    [SerializeField] private Transform pointA, pointB;
    [SerializeField] private ElementType element;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();
        // Both draws read indices 0 and 1, so dmg and speedx need at least two entries. Each
        // bullet picks its damage and speed once.
        damage = Random.Range(dmg[0],dmg[1]);
        speed = Random.Range(speedx[0], speedx[1]);
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        checkImpact();
    }
    public void Move()
    {
        if (!impact)
        {
            rigid.velocity = new Vector2(dir * speed, rigid.velocity.y);

        }
        else
        {
            // After impact the bullet drifts backwards at 0.2 units per second, keeping its
            // vertical velocity. With dir 1 the velocity is -0.2.
            rigid.velocity = new Vector2(-dir * 0.2f, rigid.velocity.y);
            anim.SetBool("impact", true);
        }
    }

    void checkImpact()
    {
        Collider2D[] hit = Physics2D.OverlapAreaAll(pointA.transform.position, pointB.transform.position, player);
        foreach (Collider2D people in hit)
        {
            // The impact check lets a player overlapping with several colliders take damage only
            // once.
            if (!impact)
            {
                PlayerControls.Instance.ApplyDamage(damage, element);
                impact = true;
            }
        }
        Collider2D[] hit2 = Physics2D.OverlapAreaAll(pointA.transform.position, pointB.transform.position, LevelLimit);
        foreach (Collider2D people in hit2)
        {
            if (!impact)
            {
                impact = true;
            }
        }
    }
    void Death()
    {
        Destroy(this.gameObject);
    }
}
