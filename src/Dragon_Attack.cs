/*
 * A boss that fights the target once it is within range, switching between a shooting phase and a
 * charge phase run by DragonAI. In the shooting phase Attack runs every frame while coolDown3
 * counts down. When coolDown3 runs out, Work(true) moves the boss until pathIsEnded, which causes
 * a lunge and refills coolDown3. Every frame the state flags go to the Animator and the health
 * goes to gm.InputText. At zero health the rock is released, 500 points are added and the boss is
 * removed.
 */
using UnityEngine;

public class Dragon_Attack : MonoBehaviour
{
    public int maxHealth = 200;
    public Animator anim;
    private gameMaster gm;
    private Player_movement player;
    public DragonAI script;
    public Collider2D attackTrigger;
    private Rigidbody2D rb;
    public GameObject fireball;
    public GameObject rock;
    public Transform target;
    public Transform shootPoint;
    public float shootInterval;
    public float fireballSpeed = 100f;
    public float fireballTimer;
    public int curHealth;
    public float coolDown;
    public float coolDown2;
    public float coolDown3;
    public float timing;
    public float timing2;
    public float timing3;
    public bool flying;
    public bool idle;
    public bool attack;
    public bool dead;
    public float distance;
    public float range;

    // Use this for initialization
    void Start()
    {
        curHealth = maxHealth;
        script = gameObject.GetComponent<DragonAI>();
        anim = gameObject.GetComponent<Animator>();
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<gameMaster>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_movement>();
        rb = GetComponent<Rigidbody2D>();
        coolDown = timing;
        coolDown2 = timing2;
        coolDown3 = timing3;
        attackTrigger.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetBool("Flying", flying);
        anim.SetBool("Idle", idle);
        anim.SetBool("Attack", attack);
        anim.SetBool("Dead", dead);
        if (curHealth <= 0)
        {
            gm.InputText.text = null;
            // Making the rock non-kinematic hands it over to physics, so it starts to fall when
            // the boss dies.
            rock.GetComponent<Rigidbody2D>().isKinematic = false;
            // Destroy takes effect at the end of the frame, so the score, flag changes and
            // Work(false) below still run in this frame.
            Destroy(transform.gameObject);
            gm.points += 500;
            flying = false;
            idle = false;
            attack = false;
            dead = true;
            script.Work(false);
        }

        else
        {
            gm.InputText.text = "Boss health: " + curHealth;
            distance = Vector3.Distance(transform.position, target.transform.position);

            if (distance < range)
            {
                // Work(false) runs first in every in-range frame, so DragonAI keeps working only
                // in frames where coolDown3 has run out.
                script.Work(false);
                if (coolDown3 <= 0)
                {
                    script.Work(true);

                    if (script.pathIsEnded)
                    {
                        // At the path's end the hit trigger opens, coolDown3 refills and a force
                        // along its facing and up is applied, which starts a new shooting phase.
                        attackTrigger.enabled = true;
                        coolDown3 = timing3;
                        rb.AddForce(new Vector3(transform.localScale.x * 100, transform.localScale.y * 200, transform.position.z));
                    }

                    else if (!script.pathIsEnded)
                    {
                        attackTrigger.enabled = false;
                    }
                }

                else
                {
                    Attack();
                    coolDown3 -= Time.deltaTime;
                }
            }

            else
            {
                script.Work(true);
            }
        }
    }

    public void Attack()
    {
        // The timer advances only in frames where Attack runs, so time spent charging or out of
        // range does not count toward the next shot.
        fireballTimer += Time.deltaTime;

        Vector3 aim = target.transform.position - transform.position;
        if (player.curHealth > 0 && fireballTimer >= shootInterval)
        {
            aim.Normalize();

            GameObject newFireball;

            // For a normalized aim of (0.707, 0.707), Atan2 gives 45 degrees, so the fireball is
            // turned 45 degrees about z; with fireballSpeed 100 its velocity is about (70.7,
            // 70.7).
            float angle = Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg;
            newFireball = Instantiate(fireball, shootPoint.transform.position, Quaternion.AngleAxis(angle, Vector3.forward));
            newFireball.GetComponent<Rigidbody2D>().velocity = aim * fireballSpeed;
           
            // Resetting to 0 drops any overshoot, so with shootInterval 0.5 at 60 fps a shot comes
            // about every 30 frames.
            fireballTimer = 0;

        }
    }

    public void Damage(int damage)
    {
        curHealth -= damage;
        gameObject.GetComponent<Animation>().Play("Rogue_RedFlash");

    }
}
