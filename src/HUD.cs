using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Sprite[] heartSprites;
    public Image heartsUI;
    private Player_movement player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_movement>();
    }

    // Update is called once per frame
    void Update()
    {
        // curHealth indexes the array directly, so it needs maxHealth + 1 sprites, with index 0
        // for no hearts.
        heartsUI.sprite = heartSprites[player.curHealth];
    }
}
