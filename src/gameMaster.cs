using UnityEngine;
using UnityEngine.UI;

public class gameMaster : MonoBehaviour
{
    public int points;
    public Text InputText;

    // Use this for initialization
    void Start()
    {
        // Only a respawn carries points over. A level started any other way starts at 0.
        if (PlayerPrefs.HasKey("Points"))
        {
            points = PlayerPrefs.GetInt("Points");
            PlayerPrefs.DeleteKey("Points");
        }
    }

    public void RespawnPlayer()
    {
        PlayerPrefs.SetInt("Points", points);
        Application.LoadLevel(Application.loadedLevel);
    }
}
