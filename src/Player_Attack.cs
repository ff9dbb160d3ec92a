/*
 * Pressing F opens the attack trigger for attackCd (1 second) and ignores further presses until it
 * closes. The Animator's "Attacking" flag follows this state.
 */
using UnityEngine;

public class Player_Attack : MonoBehaviour
{
    private bool attacking;
    private float attackTimer;
    private float attackCd = 1;
    public Collider2D attackTrigger;
    private Animator anim;
    // Use this for initialization
    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        attackTrigger.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("f") && !attacking)
        {
            attacking = true;
            attackTimer = attackCd;
            attackTrigger.enabled = true;
        }

        if (attacking)
        {
            // The countdown uses frame time, so 1 second lasts about 60 frames at 60 fps. The
            // trigger closes in the first frame after the timer reaches 0.
            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
            }

            else
            {
                attacking = false;
                attackTrigger.enabled = false;
            }
        }

        anim.SetBool("Attacking", attacking);
    }
}
