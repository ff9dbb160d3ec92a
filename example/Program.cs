// The start: plays Unity's part. It builds the levels, runs the frames and feeds the player's input,
// one line at a time from standard input, then prints one line of what the player would see.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Builders must be registered before Load, which looks up levels[level] and throws on a missing
// key; level 0 is the main menu.
Levels.Register();
Engine.Load(0);
string line;
// Stops once a script calls Application.Quit, which sets Engine.quit, or when standard input ends.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A leading number is a count of frames to run with the keys after it: "30 right jump" walks
    // right for 30 frames and presses Jump in the first.
    if (words.Length == 2 && words[0] == "click") Click(words[1]);
    else if (words.Length > 0 && int.TryParse(words[0], out int frames)) Run(frames, words);
    else
    {
        // A line matching neither form prints the usage and gets no description.
        Console.WriteLine("? N [left|right] [jump] [f] [pause], or click NAME");
        continue;
    }
    Console.WriteLine(Describe());
}
// Saves the preferences when input runs out; Application.Quit also saves on its own.
PlayerPrefs.Save();

static void Run(int frames, string[] words)
{
    // Held for all of the line's frames and reset afterwards, so movement never carries over to
    // the next line.
    Input.horizontal = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
    if (words.Contains("jump")) Input.Press("Jump");
    if (words.Contains("f")) Input.Press("f");
    if (words.Contains("pause")) Input.Press("Pause");
    // Presses are cleared at the end of the first frame, so each counts once; with 0 frames none
    // runs and the presses wait for the next frame.
    for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
    Input.horizontal = 0;
}

// A button calls its public method within one frame, unless Unity's UI would not let the click through.
static void Click(string name)
{
    var menu = Object.FindObjectOfType<MainMenu>();
    var pause = Object.FindObjectOfType<PauseMenu>();
    MonoBehaviour screen = menu != null ? menu : pause;
    // DeclaredOnly keeps inherited methods such as StartCoroutine from counting as buttons; the
    // main menu is used whenever it is found, ahead of the pause menu.
    var button = screen?.GetType().GetMethod(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
    // On the main menu every button but Continue counts as shown, and Continue only while
    // interactable; on the pause menu a button needs the pause panel active.
    bool shown = menu != null ? name != "Continue" || menu.but.interactable : pause != null && pause.Pause.activeSelf;
    if (button == null || !shown)
    {
        Console.WriteLine($"no {name} button to click here");
        return;
    }
    button.Invoke(screen, null);
    // Application.LoadLevel only takes effect at the end of a frame, so this frame loads any level
    // the button asked for before Describe.
    Engine.Frame();
}

static string Describe()
{
    var menu = Object.FindObjectOfType<MainMenu>();
    if (menu != null)
        return $"level 0 | Continue {(menu.but.interactable ? "on" : "off")} | {menu.headphone.sprite.name} | sound {(menu.sound.activeSelf ? "on" : "off")}";
    var player = Object.FindObjectOfType<Player_movement>();
    var gm = Object.FindObjectOfType<gameMaster>();
    var sign = Object.FindObjectOfType<Sign>();
    var platform = Object.FindObjectOfType<FallingPlatform>();
    var rock = GameObject.Find("Rock");
    var enemies = Object.FindObjectsOfType<GoblinAI>().Select(e => $"goblin {e.curHealth} at {e.transform.position.x:0.0}")
        .Concat(Object.FindObjectsOfType<MinotaurAI>().Select(e => $"minotaur {e.curHealth} at {e.transform.position.x:0.0}"))
        .Concat(Object.FindObjectsOfType<Dragon_Attack>().Select(e => $"dragon {e.curHealth} at {e.transform.position.x:0.0}"));
    // Parts for a sign, platform or rock that this level lacks are null and dropped, so level 2
    // shows the rock but no sign or platform.
    return string.Join(" | ", new[]
    {
        $"level {Application.loadedLevel}",
        $"player {player.transform.position.x:0.00},{player.transform.position.y:0.00} health {player.curHealth} {Object.FindObjectOfType<HUD>().heartsUI.sprite.name} grounded {player.grounded}",
        $"points {gm.points} Highscore {(PlayerPrefs.HasKey("Highscore") ? PlayerPrefs.GetInt("Highscore") : "none")} text \"{gm.InputText.text}\"",
        sign == null ? null : $"sign {(sign.text.activeSelf ? "shown" : "hidden")}",
        $"pause {(Object.FindObjectOfType<PauseMenu>().Pause.activeSelf ? "shown" : "hidden")} timeScale {Time.timeScale} cursor {Cursor.visible}",
        $"enemies {string.Join(", ", enemies.DefaultIfEmpty("none"))}",
        platform == null ? null : $"platform y {platform.transform.position.y:0.00}",
        rock == null ? null : $"rock y {rock.transform.position.y:0.00}",
    }.Where(part => part != null));
}
