/*
 * A minotaur that patrols its points, stops to fight the target within range, and at zero health
 * removes its parent object after coolDown3, adding 30 points. Unlike the goblin, it copies the
 * target's facing and turns the opposite way at each point.
 */
using UnityEngine;

public class MinotaurAI : MonoBehaviour
{
    public int curHealth;
    public int maxHealth;

    private gameMaster gm;

    public float speed;

    private Animator anim;

    public Transform[] points;
    private int currentPoint;

    public Transform target;
    public Collider2D attackTrigger;

    public bool walking;
    public bool idle;
    public bool attack;
    public bool change;
    public bool dead;
    public float distance;
    public float coolDown2 = 1;
    public float coolDown3 = 0.85f;

    public float range;

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        curHealth = maxHealth;
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<gameMaster>();

        // The minotaur starts on the first point, and its x scale is flipped once.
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

            // Clearing attack lets change become true this frame. The range branch below still
            // sets attack again while the target is close.
            attack = false;
            if (coolDown3 > 0)
            {
                coolDown3 -= Time.deltaTime;
            }

            else
            {
                // Removing the parent also removes this child object.
                Destroy(transform.parent.gameObject);
                gm.points += 30;
            }
        }

        else
        {
            dead = false;
        }

        // Because attack still holds last frame's value, facing updates only on the first frame of
        // an attack.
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
            attackTrigger.enabled = !dead;

            if (change)
            {
                // The minotaur takes the target's own x scale, so a target at -1 makes it face -1.
                transform.localScale = new Vector2(target.transform.localScale.x, transform.localScale.y);
            }

            // Facing 1 sends the minotaur to point 1 and facing -1 sends it to point 0. Other
            // scales keep the current point.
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

                // The minotaur waits coolDown2 at the point, then faces 1 at point 0 or -1 at
                // point 1, moves to the next point and resets the wait to 1 second.
                if (coolDown2 > 0)
                {
                    coolDown2 -= Time.deltaTime;
                }

                else
                {
                    if (currentPoint == 0)
                    {
                        transform.localScale = new Vector2(1, transform.localScale.y);
                    }

                    else if (currentPoint == 1)
                    {
                        transform.localScale = new Vector2(-1, transform.localScale.y);
                    }

                    currentPoint += 1;
                    coolDown2 = 1;
                }
            }

            else
            {
                walking = true;
                idle = false;
            }

            // The index wraps to the start once it passes the last point.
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
