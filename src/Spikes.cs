using UnityEngine;

public class Spikes : MonoBehaviour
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
            player.Damage(1);
            // Knockback only happens if the hit did not kill. The player's facing is passed as the
            // direction, so the push is back from where it faces and up.
            if (player.curHealth > 0)
                StartCoroutine(player.Knockback(0.02f, 50, player.transform.localScale));
        }
    }
}
