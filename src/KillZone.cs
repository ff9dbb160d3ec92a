/*
 * Sets the player's health to 0 when a Player-tagged collider enters, which makes Player_movement
 * call Die.
 */
using UnityEngine;

public class KillZone : MonoBehaviour
{
    private Player_movement player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_movement>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            player.curHealth = 0;
        }
    }

}
