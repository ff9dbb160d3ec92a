/*
 * The Animator's "Awake" flag follows whether the player is within wakeRange. Touching the spikes
 * deals 1 damage and knocks the player back if they survive the hit.
 */
using UnityEngine;

public class Spikes_Up : MonoBehaviour
{
    public float distance;
    public float wakeRange; 

    public bool awake;

    public Animator anim;

    private Player_movement player;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_movement>();
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is sent before RangeCheck runs, so the Animator sees the previous frame's
        // result.
        anim.SetBool("Awake", awake);
        RangeCheck();
    }

    void RangeCheck()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);

        // At a distance exactly equal to wakeRange, awake keeps its last value.
        if (distance < wakeRange)
        {
            awake = true;
        }

        if (distance > wakeRange)
        {
            awake = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            player.Damage(1);
            // The knockback coroutine runs on this spikes object and pushes away from the player's
            // facing.
            if(player.curHealth > 0)
            StartCoroutine(player.Knockback(0.02f, 50, player.transform.localScale));
        }
    }
}
