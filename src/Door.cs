using UnityEngine;

public class Door : MonoBehaviour
{
    public int LevelToLoad;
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
            // The next level starts the player with the health it has now.
            PlayerPrefs.SetInt("Health", player.curHealth);
            Application.LoadLevel(LevelToLoad);
        }
    }
}
