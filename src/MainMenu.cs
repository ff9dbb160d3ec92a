/*
 * Reads the saved level index "Number" to decide whether Continue is possible. Sounds cycles zm
 * through the headphone sprites and switches the sound object. Every frame zm is written to
 * "Music".
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public Sprite[] sprites;
    public Image headphone;
    public int zm;
    public GameObject sound;
    public int level;
    public Button but;


    // Use this for initialization
    void Start() {
        Cursor.visible = true;
        if (PlayerPrefs.HasKey("Number"))
        {
            level = PlayerPrefs.GetInt("Number");
        }

        else
        {
            level = 0;
        }

    
        // A negative level matches neither branch, so the button keeps its state from the editor.
        if (level == 0)
        {
            but.interactable = false;
        }

        else if (level > 0)
        {
            but.interactable = true;
        }
        
    }

    void Update(){
        PlayerPrefs.SetInt("Music", zm);
    }
    

    public void Sounds()
    {
        // The sprite and sound state use zm before it advances. With two sprites, zm 0 shows
        // sprite 0 and turns sound off; the next press shows sprite 1 and turns sound on, and zm
        // wraps back to 0.
        headphone.sprite = sprites[zm];

        if (zm == 1)
        {
            sound.SetActive(true);
        }

        else if (zm == 0)
        {
            sound.SetActive(false);
        }

        zm += 1;
        if (zm >= sprites.Length)
        {
            zm = 0;
        }
    }

    public void Continue()
    {
        Application.LoadLevel(level);
    }

    public void NewGame()
    {
        Application.LoadLevel(1);
    }

    public void Quit()
    {
        Application.Quit();
    }



}
