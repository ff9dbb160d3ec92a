/*
 * On touching any non-trigger collider, the projectile deals 1 damage if the collider is the
 * Player and destroys itself unless the collider is tagged Enemy.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            if (col.CompareTag("Player"))
            {
                col.GetComponent<Player_movement>().Damage(1);
            }

            if (!col.CompareTag("Enemy"))
            {
                Destroy(gameObject);
            }
        }
    }
}
