/*
 * The Pause button toggles a flag, and every frame Update applies that flag to the cursor, the
 * pause panel and Time.timeScale (0 or 1). Resume only clears the flag, and the next Update shows
 * the change. MainMenu and Quit save door.LevelToLoad - 1 as "Number", which the main menu's
 * Continue loads.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject Pause;
    public Door door;
    private bool paused;
    // Use this for initialization
    void Start()
    {
        Pause.SetActive(false);
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Update still runs when timeScale is 0, so the Pause button can unpause.
        if (Input.GetButtonDown("Pause"))
        {
            paused = !paused;
        }

        if (paused)
        {
            Cursor.visible = true;
            Pause.SetActive(true);
            Time.timeScale = 0;
        }

        if (!paused)
        {
            Cursor.visible = false;            
            Pause.SetActive(false);
            Time.timeScale = 1f;
        }
    }

    public void Resume()
    {
        paused = false;
    }
    
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    
    public void MainMenu()
    {
        PlayerPrefs.SetInt("Number", door.LevelToLoad - 1);
        Application.LoadLevel(0);
    }
    
    public void Quit()
    {
        PlayerPrefs.SetInt("Number", door.LevelToLoad - 1);
        Application.Quit();
    }
}
