using UnityEngine;

/// <summary>
/// Hit trigger of the player's sword and of the enemies. On entering a solid collider with the
/// tag it targets, it deals dmg through that object's Damage.
/// </summary>
public class AttackTrigger : MonoBehaviour
{
    public int dmg = 1;
    public string targetTag = "Enemy";

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger && col.CompareTag(targetTag))
        {
            col.SendMessageUpwards("Damage", dmg);
        }
    }
}
