/*
 * Runs the player character: each Update that is neither paused nor reading reads the keys,
 * updates the timed element bonus, mana and health, drives the animator and reloads the active
 * scene once health reaches zero, while FixedUpdate refreshes the grounded flag and turns velocity
 * into animator speed and facing. The flags canMove, attacking, crounching and waterSpell are set
 * in Controls and cleared by the timers in bAttackTimer and WaterSpell, and they decide whether
 * horizontal input moves the body. Enemies hurt the player through ApplyDamage, and the player
 * hurts enemies in BasicAttack by sending them an ApplyDamage message. WaterSpellInstance spends
 * mana, spawns a spell1 totem, grants the water passive for a fixed time and retires the oldest
 * totem beyond the cap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// controles joueur
public class PlayerControls : MonoBehaviour
{
    // playerStats
    public float pv;
    /// <summary>
    /// Spent only in WaterSpellInstance and refilled in Mana, which clamps it between 0 and MANAMAX
    /// at the start of every call.
    /// </summary>
    public float mana;
    const float PVMAX = 100f; 
    const float MANAMAX = 100f;

    public float moveSpeed;
    const float BASEMOVESPEED = 1f;

    public float degat;
    const float BASEATK = 100f;

    public float def;
    public float regen;
    const float BASEREGEN = .332f;
    public float passiveTimer;
    const float BASEPASSIVETIMER = 8f;
    /// <summary>
    /// WaterSpellInstance sets this to eau and Passive puts it back to neutre when passiveTimer
    /// runs out; CombatStats.Battle receives it on both sides of a fight.
    /// </summary>
    public ElementType ElementPassive;

    // interface componants

    [SerializeField] Image pvImage;
    [SerializeField] Image manaImage;
    /// <summary>
    /// Seconds until the next mana or health regen tick; both count down every frame and are set
    /// back to 1 after a tick, so regen comes once per second.
    /// </summary>
    float regenTimer;
    float pvRegenTimer;

    [SerializeField] public GameObject punchEffect;

    //Book 
    public bool key;                                    //True if get the little key
    public float readed;                                //time to open
    public bool isReading;


    // reference componants
    private Animator anim;
    private Rigidbody2D rigid;
    private BoxCollider2D box;

    // waterSpell
    public int waterSpellMax;


    //propreties
    bool canMove = true;
    bool facingRight = true;
    private bool attacking = true;
    /// <summary>
    /// Starts true so the first bAttackTimer call, with basicAttackTimer still at 0, clears it at
    /// once, sets the timer to the 0.5 s reset value and restores movement.
    /// </summary>
    private float _basicAttackTimer = .5f;
    private float jumpForce = 130;                                  // default jump force + RigidBody vertical force                    

    private float waterSpellCost = 30;                              // mana cost
    private bool canWaterSpell = true;                              // availaibility
    /// <summary>
    /// Remaining cast time in seconds; WaterSpell counts it down while casting and puts it back to
    /// 1.
    /// </summary>
    private float waterSpellInst = 1f;
    /// <summary>
    /// Kept as a copy whose x sign flips on each turn, so the y and z scale survive flipping.
    /// </summary>
    public Vector2 scale;                                           // local Scale on each flip

    // accessible instances
    private static PlayerControls instance;
    /// <summary>
    /// Live totems, oldest first; WaterSpellInstance trims the list back to waterSpellMax.
    /// </summary>
    public List<GameObject> WSpells = new List<GameObject>();
    public static PlayerControls Instance
    {
        get
        {
            // Looked up in the scene on first access and cached afterwards.
            if (instance == null)
                instance = FindObjectOfType<PlayerControls>();

            return instance;
        }
    }

    // collisions
    [SerializeField] LayerMask levelLimit;              // collision des murs/plateform
    [SerializeField] LayerMask ennemy;                  // permet d'ignorer les colisions avec les collisionEntity des
    [SerializeField] LayerMask player;
    [SerializeField] Transform[] groundPoint;           // pieds
    [SerializeField] LayerMask whatIsGround;            // collision du ground
    [SerializeField] float groundRadius;                // radius de collision des pieds


    // mouvement
    private Vector3 currentPosition;
    private Vector3 lastPosition;
    public bool isNotMoving;
    private bool crounching;
    private bool moving;

    // attack
    [SerializeField] Transform StandPunchPoint;
    float basicAttackTimer;
    /// <summary>
    /// Works as a flag: a grounded charge lifts it above zero once and bAttackTimer puts it back to
    /// 0; while it is above zero, jumping, crouching and a new charge are blocked.
    /// </summary>
    float timeCharged;


    // falling 
    float fallingTime;
    public bool OnGround;

    // spells
    private bool waterSpell;
    /// <summary>
    /// Rate factor for the easing of both bars in Mana and Pv.
    /// </summary>
    private float lerpSpeed = 3f;
    spell1 wsScript;
    public GameObject spell1;
    [SerializeField] Transform spell1point;
    [SerializeField] Transform combatText;

    void Start()
    {
        // componants reference
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();
        box = GetComponent<BoxCollider2D>();

        // flipping sens (left/ right)
        scale = transform.localScale;
        facingRight = true;

        // player Stats
        manaImage.fillAmount = 100;
        // fillAmount only takes values from 0 to 1, so 100 simply starts both bars full.
        pvImage.fillAmount = 100;

        pv = PVMAX;
        mana = MANAMAX;
        moveSpeed = BASEMOVESPEED;
        degat = BASEATK;
        regen = BASEREGEN;
        // If passiveTimer starts at 0 this gives -8, so the first Passive call sees an expired
        // timer, applies the neutre stats and restarts the timer at 8.
        passiveTimer -= BASEPASSIVETIMER;

        // the level reached, for Continue in the main menu
        PlayerPrefs.SetString("level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // Update is called once per frame
    void Update()
    {
        // While paused or reading, no input, stat, regen or animation logic runs.
        if (!PauseMenu.Instance.gamePaused && !isReading)
        {
            currentPosition = transform.position;

            // stats
            Passive();
            // Passive runs before Mana and Pv so the regen they add reflects the current element.
            Mana();
            Pv();

            // Entees                    

            float horizontal = Input.GetAxis("Horizontal");

            // Controls, animations and other things

            Controls(horizontal);
            Animations();
            WaterSpell();
            bAttackTimer();
            gameOver();

            // Compares positions between consecutive Update calls; Deplacements reads the result
            // to zero the animator speed.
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
        if(!PauseMenu.Instance.gamePaused && !isReading)
        {
            // Refreshed at the physics rate; Controls and Animations in Update read the last
            // stored value.
            OnGround = isGrounded();
            Deplacements();
        }

    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "ennemy" || col.gameObject.tag == "edge")
        {
            // The first contact still resolves, then collisions between this pair of colliders are
            // turned off, so the player passes through that object from then on.
            Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), col.gameObject.GetComponent<Collider2D>());
        }
    }

    private bool isGrounded()
    {

        // Checks only while not moving upward, so touching a platform on the way up doesn't count;
        // returns at the first ground collider that isn't the player itself, and false when there
        // are no foot points.
        if (rigid.velocity.y <= 0)
        {
            foreach (Transform point in groundPoint)
            {
                Collider2D[] colliders = Physics2D.OverlapCircleAll(point.position, groundRadius, whatIsGround);

                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i].gameObject != gameObject)
                        return true;
                }
            }
        }
        return false;
    }


    // mouvements

    void Controls(float horizontal)
    {
        // debug 

        if (Input.GetKeyDown(KeyCode.R))
        {
            // Pressing R reloads the active scene.
            Loading.Instance.destroyMusic = false;
            Loading.Instance.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 1.5f);
        }


        // phase idle
        if (canMove && !crounching && !attacking)
        {
            // Input moves the body only when nothing has frozen it; otherwise x velocity is zeroed
            // every frame while gravity keeps acting on y.
            rigid.velocity = new Vector2(horizontal * moveSpeed, rigid.velocity.y);           // set Velocity on X
            moving = true;
        }

        else
        {
            moving = false;
            rigid.velocity = new Vector2(0, rigid.velocity.y);
        }

        // Jump
        if (Input.GetKeyDown(KeyCode.UpArrow) && OnGround & !attacking && timeCharged <= 0)
        {
            moving = true;

            // A single upward AddForce on the key-down frame; jumping needs the ground, no attack
            // and no charge.
            rigid.AddForce(new Vector2(0, jumpForce));
        }


        // Crounch
        if (Input.GetKey(KeyCode.DownArrow) && OnGround & !attacking && timeCharged <= 0)
        {
            // Holding down freezes movement until the key-up branch below releases it.
            canMove = false;
            anim.SetBool("crounch", true);                              // set in new state
            crounching = true;

        }

        // Turn Off
        if (Input.GetKeyUp(KeyCode.DownArrow) && crounching)
        {
            canMove = true;
            anim.SetBool("crounch", false);
            crounching = false;

        }


        // visual effects and key inputs
        if (Input.GetKey(KeyCode.D) && !attacking && timeCharged == 0)
        {
            // On the ground this starts a charge, and the nonzero timeCharged keeps this branch
            // from running again until the release below turns it into a punch; in the air it
            // punches at once.
            if (OnGround)
            {
                canMove = false;
                timeCharged += Time.deltaTime;
                anim.SetBool("charge", true);

            }

            else
            {
                anim.SetBool("punch", true);
                attacking = true;
            }

        }

        // attack anim and sound anims
        if (Input.GetKeyUp(KeyCode.D) && !attacking && timeCharged > 0)
        {
            // With attacking set, bAttackTimer counts down 0.5 s, then clears punch, charge and
            // timeCharged and frees movement.
            canMove = false;
            attacking = true;
            anim.SetBool("punch", true);

        }

        // water spell, regen mana on death

        if (Input.GetKeyDown(KeyCode.A) && !attacking && OnGround && mana > waterSpellCost && !waterSpellTest() && waterSpellMax > 0)
        {
            // Casting needs the ground, more than 30 mana, a spawn point clear of level geometry
            // and a cap above zero; the mana is only spent later, in WaterSpellInstance.
            attacking = true;
            canMove = false;
            waterSpell = true;

        }

    }

    // mouvement
    void Deplacements()
    {
        // Speed is forced to 0 when the position didn't change since the previous Update, even if
        // velocity is nonzero.
        if (!isNotMoving)
            anim.SetFloat("speed", Mathf.Abs(rigid.velocity.x));

        else
            anim.SetFloat("speed", Mathf.Abs(0));


        // flip

        if (rigid.velocity.x < 0 && facingRight || rigid.velocity.x > 0 && !facingRight)
        {
            // Turns only when horizontal velocity points against the facing; zero velocity keeps
            // the current facing.
            facingRight = !facingRight;
            scale.x *= -1;
            transform.localScale = scale;
        }

    }

    // Animations
    void Animations()
    {
        if (!OnGround)
        {

            // Airborne animations live on layer 1, which replaces layer 0 until landing; upward
            // velocity shows jump, anything else shows fall.
            anim.SetLayerWeight(0, 0);
            anim.SetLayerWeight(1, 1);

            if (rigid.velocity.y > 0)
            {
                anim.SetBool("jump", true);
                anim.SetBool("fall", false);

            }

            else
            {
                anim.SetBool("jump", false);
                anim.SetBool("fall", true);
            }
        }

        else
        {
            anim.SetLayerWeight(0, 1);
            anim.SetLayerWeight(1, 0);

            anim.SetBool("jump", false);
            anim.SetBool("fall", false);

        }

    }

    // events concernant l'attaque de base
    void BasicAttack()
    {
        // Finds every collider on the enemy layer within a 0.005 radius of the punch point.
        Collider2D[] col = Physics2D.OverlapCircleAll(StandPunchPoint.position, 0.005f, ennemy);

        foreach (Collider2D hit in col)
        {
            if (hit.gameObject != gameObject)
            {
                // Sends the current degat, so the feu passive makes it 150; DontRequireReceiver
                // skips hit objects that have no ApplyDamage method, and a one-float receiver such
                // as snake.ApplyDamage takes the value.
                hit.SendMessage("ApplyDamage", degat, SendMessageOptions.DontRequireReceiver);

                // visuals effects
                GameObject impact = Instantiate(punchEffect, StandPunchPoint.transform.position, transform.rotation);
                // The effect copies the player's scale so it faces the same way.
                impact.transform.localScale = transform.localScale;
            }
        }

    }
    void bAttackTimer()
    {
        // Skipped during the water spell, whose own timer in WaterSpell ends the attacking state.
        if (attacking && !waterSpell)
        {

            basicAttackTimer -= Time.deltaTime;

            if (basicAttackTimer <= 0)
            {
                anim.SetBool("punch", false);
                anim.SetBool("charge", false);
                attacking = false;
                timeCharged = 0;
                basicAttackTimer = _basicAttackTimer;
                canMove = true;

            }
        }
    }
    //waterSpell

    void WaterSpell()
    {
        if (waterSpell)
        {
            anim.SetBool("spell1", true);
            waterSpellInst -= Time.deltaTime;
        }

        // After 1 s of casting the spell state ends, the timer goes back to 1 and movement
        // returns.
        if (waterSpellInst <= 0)
        {
            waterSpell = false;
            waterSpellInst = 1;
            anim.SetBool("spell1", false);
            attacking = false;
            canMove = true;

        }
    }

    void WaterSpellInstance()
    {
        if (OnGround)
        {
            // The cost is taken only if the player is still grounded at this point.
            mana -= waterSpellCost;


            var totem = Instantiate(spell1, spell1point.transform.position, transform.rotation);
            WSpells.Add(totem);

            ElementPassive = ElementType.eau;
            // Each cast restarts the 8 s water passive.
            passiveTimer = BASEPASSIVETIMER;

            // With waterSpellMax at 2, a third totem makes the count 3, so the oldest gets its
            // death trigger and is removed from the list.
            if (WSpells.Count > waterSpellMax && WSpells[0] != null)
            {
                wsScript = WSpells[0].GetComponent<spell1>();
                wsScript.anim.SetTrigger("death");
                WSpells.RemoveAt(0);
            }
        }


    }

    bool waterSpellTest()
    {
        // True when the spawn point overlaps level-limit geometry, which blocks casting in
        // Controls.
        return Physics2D.OverlapCircle(spell1point.position, 0.005f, levelLimit);
    }

    // Stats
    void Passive()
    {
        // Counts down every frame; when it runs out, the element reverts to neutre and the timer
        // restarts at 8 s.
        passiveTimer -= Time.deltaTime;

        if (passiveTimer <= 0)
        {
            ElementPassive = ElementType.neutre;
            passiveTimer = BASEPASSIVETIMER;
        }

        // Each non-neutral case changes only its own stat and leaves the others as they are; only
        // neutre restores all three. Eau gives 0.332 × 1.5 = 0.498 regen.
        switch (ElementPassive)
        {
            case ElementType.neutre:

                degat = BASEATK;
                regen = BASEREGEN;
                moveSpeed = BASEMOVESPEED;

                break;

            case ElementType.eau:
                regen = BASEREGEN * 1.5f;
                break;

            case ElementType.feu:
                degat = 150;
                break;
                
            case ElementType.air:
                moveSpeed = 1.5f;
                break;

            case ElementType.terre:
                break;

            default:
                break;
        }
    }


    public void ApplyDamage(float degat, ElementType elem)
    {        
        // Grounded hits freeze movement; EndDamaged gives it back and clears the damaged flag.
        if(OnGround)
            canMove = false;

        // The hurt animation only starts from the idle, run or crounch states of layer 0.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle") || anim.GetCurrentAnimatorStateInfo(0).IsName("run") || anim.GetCurrentAnimatorStateInfo(0).IsName("crounch"))
            anim.SetBool("damaged", true);

        // The parameter hides the degat field, so only the incoming amount is scaled: 20 becomes
        // something between 8 and 16.
        degat *= Random.Range(.4f, .8f);


        // Passes the player's passive first and the attacker's element second, the reverse of the
        // order in snake.ApplyDamage, with false as the last flag.
        pv -= CombatStats.Battle(ElementPassive, elem, degat, combatText, false);
            

    }

    private void EndDamaged()
    {
        canMove = true;
        anim.SetBool("damaged", false);

    }


    /// <summary>
    /// Linear remap: Map(30, 0, 100, 0, 1) = 30 × 1 / 100 + 0 = 0.3.
    /// </summary>
    public float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;                           // formule simple. valeur actuelle / valeur max * 1 (100 / 100 = 1)
    }
    void Mana()
    {

        // Clamped first, so a value pushed past either bound is corrected on the next frame.
        if (mana <= 0)
            mana = 0;

        if (mana >= MANAMAX)
            mana = MANAMAX;

        if (mana < MANAMAX)
        {
            // Once per second mana gains regen × 4, or × 8 while crouching: 1.328 or 2.656 at base
            // regen.
            if (regenTimer <= 0)
            {
                if (crounching)
                {
                    mana += regen * 8;
                }

                else
                {

                    mana += regen * 4;
                }
                regenTimer = 1;
            }

        }

        // The timer keeps falling while mana is full, so the first frame below the cap regains at
        // once.
        regenTimer -= Time.deltaTime;
        // Each frame the bar moves part of the way toward mana / 100, easing instead of jumping.
        manaImage.fillAmount = Mathf.Lerp(manaImage.fillAmount, Map(mana, 0, MANAMAX, 0, 1), Time.deltaTime * lerpSpeed);
    }

    void Pv()
    {
        if (pv <= 0)
            pv = 0;

        if (pv >= PVMAX)
            pv = PVMAX;

        // At zero the player is dead: no regain, so gameOver below still sees it.
        if (pv > 0 && pv < PVMAX)
        {
            // Once per second health gains regen, doubled while crouching: 0.332 or 0.664 at base.
            if (pvRegenTimer <= 0)
            {
                if (crounching)
                {
                    pv += regen * 2;
                }

                else
                {

                    pv += regen;
                }
                pvRegenTimer = 1;
            }

        }

        pvRegenTimer -= Time.deltaTime;

        pvImage.fillAmount = Mathf.Lerp(pvImage.fillAmount, Map(pv, 0, PVMAX, 0, 1), Time.deltaTime * lerpSpeed);

        // Fall time counts only while airborne and not rising; the first grounded or rising frame
        // ends the fall, and falls of 0.8 s or less do no damage. A 1 s fall costs 1 + 15 = 16
        // health.
        if (!OnGround && rigid.velocity.y <= 0)
            fallingTime += Time.deltaTime;

        else if (fallingTime > .8f)
        {
            // This damage is applied after the clamp, so pv can go below zero; gameOver, called
            // after Pv in the same Update, reloads the level.
            pv -= (fallingTime + 15);
            fallingTime = 0;
        }
        else
        {
            fallingTime = 0;
        }
    }
    void gameOver()
    {
        // Health at or below zero reloads the active scene through Loading.
        if (pv <= 0)
        {
            Loading.Instance.destroyMusic = false;
            Loading.Instance.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 1.5f);
        }
    }
}

/// <summary>
/// Passive sets neutre and WaterSpellInstance sets eau; in Passive, feu and air each raise one stat
/// and terre changes none.
/// </summary>
public enum ElementType
{
    neutre,
    eau,
    feu,
    air,
    terre
}
