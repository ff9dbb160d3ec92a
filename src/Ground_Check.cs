/*
 * Keeps player.grounded true while any non-trigger collider is inside this trigger. A collider
 * leaving clears the flag, and OnTriggerStay2D sets it again while another collider is still
 * inside.
 */
using UnityEngine;

public class Ground_Check : MonoBehaviour
{
    private Player_movement player;

    // Use this for initialization
    void Start()
    {
        player = gameObject.GetComponentInParent<Player_movement>();

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            player.grounded = true;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            player.grounded = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            player.grounded = false;
        }
    }


}
