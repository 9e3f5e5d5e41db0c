using UnityEngine;

public class snake : MonoBehaviour
{

    // PlayerStats
    [SerializeField] const float MAXPV = 100f;
    [SerializeField] public float pv;
    [SerializeField] private float[] dmg;
    [SerializeField] private float moveSpeed = .5f;
    [SerializeField] private float attackSpeed = 1f;
    private float damage;
    private float tmpAttackSpeed;


    // used for animations
    private Animator anim;
    private Rigidbody2D rigid;

    /********* Mouvement *********/

    // Ground Checks
    private bool OnGround;

    // Patrol Mode
    private int patrolDir;
    private float patrolTime;
    private float tmpPatrolTime;
    private float waitFor;
    private float tmpWaitFor;                           // temporary var to set cooldown for fixedUpdate()
    private bool patroling = true;


    // Observation Mode
    private bool targetLocated;                         // if target in sigh
    private float observationTime;
    private float tmpObservationTime;

    private bool goingToTarget;
    private bool inRange;                               // if tager in attack range

    // Attack Mode 
    private bool attacking;
    private bool hitted;                                // if attacked by target

    // Directionnal Checks
    private Vector3 currentPosition;                    // check if Entity/player is moving to orientate local scale
    private Vector3 lastPosition;

    [SerializeField] Transform checkForWall;            // Kind of envCols but custom for snake
    [SerializeField] Transform combatText;

    [SerializeField] Transform[] groundPoint;           // pieds
    [SerializeField] LayerMask whatIsGround;            // collision du ground
    [SerializeField] float groundRadius;                // radius de collision des pieds

    [SerializeField] LayerMask levelLimit;              // collision des murs/plateform (RangeCheck)
    [SerializeField] LayerMask ennemy;                  // permet d'ignorer les colisions avec les collisionEntity des
    [SerializeField] LayerMask player;

    bool isNotMoving;

    [SerializeField]
    ElementType element;

    // Use this for initialization
    void Start()
    {
        // player/entity values
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();

        // randomize patrol direction and cooldown
        if (Random.Range(1, 11) > 5) { patrolDir = -1; } else { patrolDir = 1; }

        patrolTime = Random.Range(2.5f, 5f);
        waitFor = Random.Range(1.5f, 3f);

        tmpPatrolTime = patrolTime;
        tmpWaitFor = waitFor;

        // Set Player/entity stats
        pv = MAXPV;

        // dmg must hold at least two entries; the damage is rolled once per snake here, between
        // dmg[0] and dmg[1], and stays fixed for its whole life.
        damage = Random.Range(dmg[0], dmg[1]);
        // Starting the cooldown full lets the first bite land as soon as the player is in range.
        tmpAttackSpeed = attackSpeed;

        // target check values
        observationTime = Random.Range(.5f, 1f);

        tmpObservationTime = observationTime;
    }



    // Update is called once per frame
    void Update()
    {
        if (!PauseMenu.Instance.gamePaused)
        {
            // Cooldown only counts up while unpaused, and it stops at attackSpeed so the attack
            // check can compare with >=.
            if (tmpAttackSpeed < attackSpeed)
                tmpAttackSpeed += Time.deltaTime;

            currentPosition = transform.position;

            Animations();

            // directionnal checks
            if (lastPosition == currentPosition)
            {
                isNotMoving = true;
            }
            else
            {
                isNotMoving = false;
            }

            lastPosition = currentPosition;
        }

    }

    void FixedUpdate()
    {
        if (!PauseMenu.Instance.gamePaused)
        {
            OnGround = isGrounded();

            // Patrol runs before OmwToPlayer, so while the target is located OmwToPlayer gets the
            // last word on velocity in the same physics step.
            Patrol();
            OmwToPlayer();
        }
    }


    // physics collisions
    private void OnCollisionEnter2D(Collision2D col)
    {
        // projectiles between ennemis
        if (col.gameObject.tag == "ennemy")
        {
            // Snakes stop colliding with each other on first contact; the ignore stays in place
            // for the pair afterwards.
            Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), col.gameObject.GetComponent<Collider2D>());
        }

        // ennemy can turn around when get push by the level limit on the right
        if (col.gameObject.tag == "edge")
        {
            // An "edge" hit flips direction here, on top of the wall probe in Patrol, so a snake
            // pushed into the level limit still turns.
            patrolDir *= -1;
        }

    }

    private bool isGrounded()
    {

        // Ground is only reported while not rising, so a jump or knockback upward never counts as
        // landing on the first frames.
        if (rigid.velocity.y <= 0)
        {
            foreach (Transform point in groundPoint)
            {
                Collider2D[] colliders = Physics2D.OverlapCircleAll(point.position, groundRadius, whatIsGround);

                for (int i = 0; i < colliders.Length; i++)
                {
                    // Colliders on this same object are skipped so the snake cannot stand on its
                    // own body.
                    if (colliders[i].gameObject != gameObject)
                        return true;
                }
            }
        }

        
        return false;

    }


    // custom animation states using 1D Blend Tree
    private void Animations()
    {
        // Facing is driven by patrolDir alone, so a scale of 1 or -1 assumes the sprite is
        // authored at unit scale in x.
        transform.localScale = new Vector2(patrolDir, transform.localScale.y);

        if (!isNotMoving)
            anim.SetFloat("speed", Mathf.Abs(rigid.velocity.x));

        else
            anim.SetFloat("speed", Mathf.Abs(0));

    }

    // custom IA movements between 2 checkpoint
    private void Patrol()
    {
        if (patroling && OnGround)
        {
            // turn around if there is a wall or the level limit
            if (Physics2D.OverlapCircle(checkForWall.position, 0.002f, levelLimit))
                patrolDir *= -1;

            // moving and stop on random place
            if (tmpPatrolTime > 0)
            {
                // FixedUpdate calls this, where Time.deltaTime returns the fixed step, so the
                // timers count in seconds.
                tmpPatrolTime -= Time.deltaTime;
                rigid.velocity = new Vector2(patrolDir * moveSpeed, rigid.velocity.y);
            }

            else if (tmpPatrolTime <= 0)
            {
                rigid.velocity = new Vector2(0, rigid.velocity.y);
                tmpWaitFor -= Time.deltaTime;

                // After a pause the walk timer is refilled with the same rolled values, so each
                // snake keeps one rhythm for its life.
                if (tmpWaitFor <= 0)
                {
                    tmpPatrolTime = patrolTime;
                    tmpWaitFor = waitFor;
                }
            }
        }
    }

    // try to find the player
    private void OmwToPlayer()
    {
        // check for player
        if (targetLocated)
        {
            patroling = false;

            float ecart = PlayerControls.Instance.transform.position.x - transform.position.x;

            // Turns to face the player before moving; at ecart == 0 direction is left unchanged.
            if (ecart < 0 && patrolDir == 1 || ecart > 0 && patrolDir == -1)
                patrolDir *= -1;

            patroling = false;

            // observing player;
            tmpObservationTime -= Time.deltaTime;

            // if not in range
            if (!inRange)
            {
                // go to target, else wait
                if (tmpObservationTime <= 0 && !attacking)
                    rigid.velocity = new Vector2(patrolDir * moveSpeed, rigid.velocity.y);

                else
                    rigid.velocity = new Vector2(0, rigid.velocity.y);
            }

            else 
            {
                rigid.velocity = new Vector2(0, rigid.velocity.y);

                // attack sound anim                
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("attack") && tmpAttackSpeed >= attackSpeed)
                {
                    tmpAttackSpeed = 0;

                    attacking = true;
                    anim.SetBool("attack", true);
                }
            }
        }

        // return patrol mode
        else
        {
            patroling = true;
            tmpObservationTime = observationTime;
        }
    }


    // events attached when attacking
    private void Attack()
    {
        if (inRange)
            PlayerControls.Instance.ApplyDamage(damage, element);
    }

    /// <summary>
    /// Animation event that ends the bite; without it attacking stays true and the snake never
    /// chases again.
    /// </summary>
    private void ResetAttack()
    {
        attacking = false;
        anim.SetBool("attack", false);
    }

    // Taking Damages 
    public void ApplyDamage(float degat)
    {
        // Knockback pushes opposite to the facing direction, assuming hits come from the front.
        int side = patrolDir * -1;
        rigid.AddForce(new Vector2(side * 150, 0));

        // Incoming damage is scaled to 40–80 %; for example 100 becomes 40 to 80 before elemental
        // rules apply.
        degat *= Random.Range(.4f, .8f);

        pv -= CombatStats.Battle(element,PlayerControls.Instance.ElementPassive, degat, combatText, true);

        if (pv <= 0)
            Destroy(gameObject);

    }


    // Enable/Disable "Player in Range" after Callback from Collision concerning corresponding Body (attack mode)

    private bool PlayerInRange(bool result)
    {
        // Set from a range collider callback; the assignment also returns the new value.
        return inRange = result;
    }


    // Enable/Disable if player and ennemy collid their observe area (.CircleRayCheck()), after CallBack from Collision (observation mode)

    private bool PlayerInSigh(bool result)
    {
        // Set from the sight area callback; while true, patrol is suspended by OmwToPlayer.
        return targetLocated = result;
    }


}
