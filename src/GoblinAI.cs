/*
 * A goblin that walks between its points, waiting at each one, until the target comes within
 * range. In range it stops, turns to face the target and opens its attack trigger. At zero health
 * it counts down coolDown3, then removes its parent object and adds 20 points to gm.
 */
using UnityEngine;

public class GoblinAI : MonoBehaviour
{
    public int curHealth;
    public int maxHealth;
    private gameMaster gm;
    private Animator anim;
    public Transform target;
    public Collider2D attackTrigger;
    public bool walking;
    public bool idle;
    public float coolDown2;
    public float distance;
    public bool attack;
    public bool change;
    public bool dead;
    public float range;
    public float coolDown3 = 0.85f;


    public Transform[] points;
    public float speed;
    private int currentPoint;

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        curHealth = maxHealth;
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<gameMaster>();
        // The goblin starts on the first point with its x scale mirrored.
        transform.position = points[0].position;
        currentPoint = 0;
        transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetBool("Walking", walking);
        anim.SetBool("Idle", idle);
        anim.SetBool("Attack", attack);
        anim.SetBool("Dead", dead);

        distance = Vector3.Distance(transform.position, target.transform.position);

        if (curHealth <= 0)
        {
            dead = true;

            if (coolDown3 > 0)
            {
                coolDown3 -= Time.deltaTime;
            }

            else
            {
                // Destroying the parent also destroys this object, because it is a child of that
                // parent.
                Destroy(transform.parent.gameObject);
                gm.points += 20;
            }
        }

        else
        {
            dead = false;
        }

        // attack has not yet been updated this frame, so change reflects the previous frame.
        // Facing is therefore set only on the first in-range frame after the goblin was not
        // attacking.
        if (attack)
        {
            change = false;
        }

        else if (!attack)
        {
            change = true;
        }

        if (distance < range)
        {
            attack = true;
            walking = false;
            idle = false;
            // The hit trigger stays closed during the death countdown.
            attackTrigger.enabled = !dead;

            if (change)
            {
                // The goblin takes the opposite of the target's x scale, so a target at 1 gives
                // the goblin -1.
                transform.localScale = new Vector2(-target.transform.localScale.x, transform.localScale.y);
            }

            // The next patrol point follows the facing: 1 gives point 1 and -1 gives point 0. Any
            // other scale leaves the point unchanged.
            if (transform.localScale.x == 1)
            {
                currentPoint = 1;
            }

            else if (transform.localScale.x == -1)
            {
                currentPoint = 0;
            }
        }


        else if (distance > range)
        {
            attack = false;
            attackTrigger.enabled = false;
            if (transform.position == points[currentPoint].position)
            {
                walking = false;
                idle = true;

                // The goblin waits coolDown2 at the point, then faces -1 at point 0 or 1 at point
                // 1, moves to the next index and sets the wait to 0.8 seconds.
                if (coolDown2 > 0)
                {
                    coolDown2 -= Time.deltaTime;
                }

                else
                {
                    if (currentPoint == 0)
                    {
                        transform.localScale = new Vector2(-1, transform.localScale.y);
                    }

                    else if (currentPoint == 1)
                    {
                        transform.localScale = new Vector2(1, transform.localScale.y);
                    }

                    currentPoint += 1;
                    coolDown2 = 0.8f;
                }
            }

            else
            {
                walking = true;
                idle = false;
            }

            // With two points the index goes from 1 to 2 and wraps back to 0.
            if (currentPoint >= points.Length)
            {
                currentPoint = 0;
            }

            if (walking)
            {
                transform.position = Vector3.MoveTowards(transform.position, points[currentPoint].position, speed * Time.deltaTime);
            }
        }
    }

    public void Damage(int damage)
    {
        curHealth -= damage;
        gameObject.GetComponent<Animation>().Play("Rogue_RedFlash");
    }
}
