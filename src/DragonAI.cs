using UnityEngine;

/// <summary>
/// Boss movement. While working it flies straight at the target; pathIsEnded is true while the
/// target is within reach. While not working it holds the boss where it is.
/// </summary>
public class DragonAI : MonoBehaviour
{
    public Transform target;
    public float speed = 2f;
    public float reach = 1.5f;
    public bool pathIsEnded;
    private bool working = true;
    private Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    public void Work(bool on)
    {
        working = on;
    }

    void FixedUpdate()
    {
        Vector3 way = target.position - transform.position;
        pathIsEnded = way.magnitude <= reach;

        if (working && !pathIsEnded)
        {
            way.Normalize();
            rb.velocity = way * speed;
        }

        else
        {
            rb.velocity = Vector2.zero;
        }
    }
}
