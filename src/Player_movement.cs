/*
 * Controls the player's facing, jumping, horizontal motion with ground friction, health, death,
 * knockback and pickups. Points are shared with gm: pickups add to them and death subtracts from
 * them. Other scripts call Damage and start Knockback, and Update calls Die in every frame that
 * health is zero.
 */
using UnityEngine;
using System.Collections;

public class Player_movement : MonoBehaviour
{
    public float speed = 50f;
    public float maxSpeed = 3f;
    public float jumpPower = 150f;
    public bool grounded;
    public int maxHealth = 3;
    private Rigidbody2D rb;
    private Animator anim;
    private gameMaster gm;
    public int curHealth;
    public bool dead;
    public float coolDown = 2;
    public bool canMove;

    public AudioClip[] sound;
    private AudioSource source;

    // Use this for initialization
    void Start()
    {
        canMove = true;
        rb = gameObject.GetComponent<Rigidbody2D>();
        anim = gameObject.GetComponent<Animator>();

        // Level 1 starts at full health. Other levels load the health saved under "Health".
        if (Application.loadedLevel == 1)
        {
            curHealth = maxHealth;
        }

        else
        {
            curHealth = PlayerPrefs.GetInt("Health");
        }

        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<gameMaster>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetBool("Ground", grounded);
        anim.SetFloat("Speed", Mathf.Abs(rb.velocity.x));

        // dead is cleared every frame. Die sets it again later in the same Update while health is
        // 0.
        dead = false;
        anim.SetBool("Dead", dead);

        if (canMove)
        {
            // A dead zone of 0.1 filters small stick input. Facing is stored as the sign of the x
            // scale, which the spikes pass as the knockback direction.
            if (Input.GetAxis("Horizontal") < -0.1f)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }

            if (Input.GetAxis("Horizontal") > 0.1f)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }

            if (Input.GetButtonDown("Jump") && grounded)
            {
                source.PlayOneShot(sound[0]);
                rb.AddForce(Vector2.up * jumpPower);

            }
        }

        // Health is kept between 0 and maxHealth. For example, 1 health taking 3 damage goes to
        // -2, is raised to 0, and then Die is called.
        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }

        if (curHealth < 0)
        {
            curHealth = 0;
        }

        if (curHealth == 0)
        {
            Die();
        }
    }

    void FixedUpdate()
    {
        Vector3 easeVelocity = rb.velocity;
        easeVelocity.y = rb.velocity.y;
        easeVelocity.z = 0.0f;
        // When grounded, x velocity is scaled by 0.75 each physics step as friction, so 2 becomes
        // 1.5 and then 1.125.
        easeVelocity.x *= 0.75f;

        float h = Input.GetAxis("Horizontal");
        if (grounded)
        {
            rb.velocity = easeVelocity;
        }
        if (canMove)
        {
            rb.AddForce((Vector2.right) * speed * h);

            // The velocity is clamped after the force is added. With maxSpeed 3, a velocity of 3.4
            // is cut to 3, and the vertical speed is not changed.
            if (rb.velocity.x > maxSpeed)
            {
                rb.velocity = new Vector2(maxSpeed, rb.velocity.y);
            }

            if (rb.velocity.x < -maxSpeed)
            {
                rb.velocity = new Vector2(-maxSpeed, rb.velocity.y);
            }
        }
    }

    void Die()
    {
        // The high score is updated on every frame of death, but only when the points are higher
        // than the saved value.
        if (PlayerPrefs.HasKey("Highscore"))
        {
            if (PlayerPrefs.GetInt("Highscore") < gm.points)
            {
                PlayerPrefs.SetInt("Highscore", gm.points);
            }
        }

        else
        {
            PlayerPrefs.SetInt("Highscore", gm.points);
        }

        canMove = false;
        dead = true;
        anim.SetBool("Dead", dead);

        // coolDown counts down from 2 seconds in death frames. After it reaches 0, each frame that
        // calls Die takes 25 points and calls gm.RespawnPlayer.
        if (coolDown > 0)
        {
            coolDown -= Time.deltaTime;
        }

        if (coolDown <= 0)
        {
            gm.points -= 25;
            gm.RespawnPlayer();
        }
    }

    public void Damage(int dmg)
    {
        curHealth -= dmg;
        gameObject.GetComponent<Animation>().Play("Rogue_RedFlash");
        
    }

    public IEnumerator Knockback(float knockDuration, float knockPower, Vector3 knockDirection)
    {
        float timer = 0;

        // Vertical speed is zeroed first so the upward push does not add to a fall or jump already
        // under way.
        rb.velocity = new Vector2(rb.velocity.x, 0);
        // One push a frame until knockDuration has passed. With a duration of 0.02 at 60 fps, it
        // pushes in two frames.
        while (knockDuration > timer)
        {
            timer += Time.deltaTime;
            // The x force is always 100 times the direction's x, away from the facing, and
            // knockPower scales only y. A direction of (1, 1, 1) with power 50 gives a force of
            // (-100, 50).
            rb.AddForce(new Vector3(knockDirection.x * -100, knockDirection.y * knockPower, transform.position.z));
            yield return null;
        }

        yield return 0;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Coin"))
        {
            source.PlayOneShot(sound[1]);
            Destroy(col.gameObject);
            gm.points += 5;

        }

        // A heart is used up even at full health, and it restores health only when the player is
        // below maxHealth.
        if (col.CompareTag("Heart"))
        {
            source.PlayOneShot(sound[2]);
            Destroy(col.gameObject);
            if (curHealth < maxHealth)
            {
                curHealth += 1;
            }
        }
    }
}
