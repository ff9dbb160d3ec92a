/*
 * Registers builders for the main menu and two levels, which Engine.Load runs after clearing the
 * scene; each builder places objects with Box and wires the game's scripts by setting their public
 * fields. Box makes a named, tagged object with a box collider, optionally under a parent. Player
 * adds the player with its ground check and sword, along with the game master, HUD, pause menu and
 * door each level needs, and returns the player's transform for enemies to target. Enemy, Patrol
 * and Hit build an enemy under a patrol parent, its two patrol points beside it and its hit
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the levels from the game's own scripts, fields set as Unity's inspector would.
/// Art is a named placeholder. The player walks right along y = 0.5 from x = 0.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The keys are the indexes that Engine.Load and the doors use. Application.LoadLevel refuses
    /// any index not added here, as it does for level 2's door, which asks for 3.
    /// </summary>
    public static void Register()
    {
        Engine.levels[0] = Menu;
        Engine.levels[1] = Level1;
        Engine.levels[2] = Level2;
    }

    /// <summary>An object at (x, y) with a box collider w wide and h high.</summary>
    public static GameObject Box(string name, float x, float y, float w, float h, string tag = "Untagged", bool trigger = false, Transform parent = null)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.parent = parent;
        // x and y set localPosition, so with a parent they are an offset from it: the ground check
        // at (0, -0.5) sits at the feet of a player standing at y 0.5.
        box.transform.localPosition = new Vector3(x, y);
        var col = box.AddComponent<Collider2D>();
        // Size is the full width and height around the position, so Box("Ground", 15, -0.5, 40, 1)
        // spans x -5 to 35 and y -1 to 0, putting the floor surface at y 0.
        col.size = new Vector2(w, h);
        col.isTrigger = trigger;
        return box;
    }

    static void Menu()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.sprites = new[] { new Sprite("headphones off"), new Sprite("headphones on") };
        menu.headphone = new GameObject("Headphone").AddComponent<Image>();
        menu.headphone.sprite = menu.sprites[1];
        menu.sound = new GameObject("Sound");
        menu.sound.AddComponent<AudioSource>();
        menu.but = new GameObject("Continue").AddComponent<Button>();
    }

    /// <summary>Level 1: sign 3, coin 5, heart 7, spikes 10, rising spikes 15, goblin 22, minotaur 30, pit 35-39, door 44.</summary>
    static void Level1()
    {
        // This ground spans x -5 to 35 and the next 39 to 47, leaving a pit from 35 to 39.
        Box("Ground", 15, -0.5f, 40, 1);
        Box("Ground", 43, -0.5f, 8, 1);
        // Built before the enemies because they take its transform as their target; its door
        // stands at x 44 and leads to level 2.
        var player = Player(44, 2);
        var sign = Box("Sign", 3, 1, 1, 2, trigger: true).AddComponent<Sign>();
        sign.text = new GameObject("SignText");
        sign.text.AddComponent<Text>().text = "Jump over the spikes, F to strike";
        // Coin and heart carry only their tag and a trigger box, no script.
        Box("Coin", 5, 0.5f, 0.5f, 0.5f, "Coin", true);
        Box("Heart", 7, 0.5f, 0.5f, 0.5f, "Heart", true);
        Box("Spikes", 10, 0.1f, 1, 0.2f, trigger: true).AddComponent<Spikes>();
        var spikesUp = Box("Spikes_Up", 15, 0.1f, 1, 0.2f, trigger: true);
        spikesUp.AddComponent<Animator>();
        spikesUp.AddComponent<Spikes_Up>().wakeRange = 3;
        // The goblin ends up at (22, 0.5) under GoblinPatrol, with its hit box 0.8 to its right
        // and its patrol points at x 24 and 20.
        var goblin = Enemy<GoblinAI>("Goblin", 22);
        (goblin.maxHealth, goblin.range, goblin.speed) = (100, 2, 3);
        (goblin.target, goblin.attackTrigger, goblin.points) = (player, Hit(goblin, 0.8f, 1), Patrol(goblin));
        // The minotaur's hit box is on its left, at -0.8, and its patrol points are at x 32 and
        // 28.
        var minotaur = Enemy<MinotaurAI>("Minotaur", 30);
        (minotaur.maxHealth, minotaur.range, minotaur.speed) = (120, 2, 3);
        (minotaur.target, minotaur.attackTrigger, minotaur.points) = (player, Hit(minotaur, -0.8f, 1), Patrol(minotaur));
        // Covers the pit exactly: 4 wide at x 37 spans 35 to 39, and its top at y 0 is level with
        // the ground. While kinematic it gets no gravity from the physics step.
        var platform = Box("FallingPlatform", 37, -0.25f, 4, 0.5f);
        platform.AddComponent<Rigidbody2D>().isKinematic = true;
        platform.AddComponent<FallingPlatform>().fallDelay = 1;
        // Spans y -7 to -5 under the pit, in the path of anything that falls through.
        Box("KillZone", 37, -6, 4, 2, trigger: true).AddComponent<KillZone>();
    }

    /// <summary>Level 2: the dragon at (12, 3), the rock at (16, 5), the door at 22 to a level that is not built.</summary>
    static void Level2()
    {
        // Spans x -5 to 25. The door at 22 asks for level 3, which Register never adds, so
        // Application.LoadLevel prints a refusal and the player stays.
        Box("Ground", 10, -0.5f, 30, 1);
        var player = Player(22, 3);
        // Tagged Enemy so the sword's default target tag matches it; with gravity scale 0 its
        // dynamic body does not fall, and DragonAI moves it by velocity.
        var dragon = Box("Dragon", 12, 3, 2, 2, "Enemy");
        var body = dragon.AddComponent<Rigidbody2D>();
        (body.gravityScale, body.mass) = (0, 10);
        dragon.AddComponent<Animator>();
        dragon.AddComponent<Animation>();
        var rock = Box("Rock", 16, 5, 1, 1);
        rock.AddComponent<Rigidbody2D>().isKinematic = true;
        // With inScene false this is a template: it is not in the scene, so it gets no engine
        // calls and no search finds it, while copies made by Instantiate do.
        var fireball = new GameObject("Fireball", inScene: false);
        fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
        fireball.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
        fireball.GetComponent<Collider2D>().isTrigger = true;
        fireball.AddComponent<Fireball>();
        var attack = dragon.AddComponent<Dragon_Attack>();
        (attack.fireball, attack.rock, attack.target, attack.shootPoint) = (fireball, rock, player, new GameObject("ShootPoint").transform);
        // Its localPosition stays zero, so once parented it sits at the dragon's centre and
        // follows it.
        attack.shootPoint.parent = dragon.transform;
        (attack.maxHealth, attack.shootInterval, attack.fireballSpeed, attack.timing3, attack.range) = (80, 2, 10, 3, 8);
        // A 3 by 3 trigger centred on the dragon, reaching 0.5 beyond its 2 by 2 body on each
        // side.
        attack.attackTrigger = Hit(attack, 0, 3);
        dragon.AddComponent<DragonAI>().target = player;
    }

    /// <summary>The player with its ground check and sword, and what every level has around it.</summary>
    static Transform Player(float doorX, int nextLevel)
    {
        // Its box spans y 0 to 1, resting on the floor surface; Door.Start looks up this Player
        // tag, and enemy hit triggers aim at it.
        var player = Box("Player", 0, 0.5f, 1, 1, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Animation>();
        player.AddComponent<AudioSource>();
        var movement = player.AddComponent<Player_movement>();
        movement.jumpPower = 250;
        movement.sound = new[] { new AudioClip("jump"), new AudioClip("coin"), new AudioClip("heart") };
        // The ground check and sword are children, so they move with the player. Their colliders
        // reach the player's Rigidbody2D through the parent, and the physics step skips pairs
        // sharing a body, so neither touches the player itself.
        Box("GroundCheck", 0, -0.5f, 0.8f, 0.1f, trigger: true, parent: player.transform).AddComponent<Ground_Check>();
        var sword = Box("Sword", 0.9f, 0, 0.8f, 0.8f, trigger: true, parent: player.transform);
        // targetTag keeps its default, Enemy, so the sword hits the goblin, minotaur and dragon
        // boxes.
        sword.AddComponent<AttackTrigger>().dmg = 40;
        player.AddComponent<Player_Attack>().attackTrigger = sword.GetComponent<Collider2D>();

        // Each level gets its own game master, HUD, pause menu and door, because loading a level
        // clears the scene.
        var gm = new GameObject("GameMaster") { tag = "GameMaster" }.AddComponent<gameMaster>();
        gm.InputText = new GameObject("Text").AddComponent<Text>();
        var hud = new GameObject("HUD").AddComponent<HUD>();
        hud.heartSprites = new[] { new Sprite("hearts 0"), new Sprite("hearts 1"), new Sprite("hearts 2"), new Sprite("hearts 3") };
        hud.heartsUI = new GameObject("Hearts").AddComponent<Image>();
        hud.heartsUI.sprite = hud.heartSprites[3];
        var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.Pause = new GameObject("PausePanel");
        // Spans y 0 to 2, so the player walking along y 0.5 enters it.
        pause.door = Box("Door", doorX, 1, 1, 2, trigger: true).AddComponent<Door>();
        pause.door.LevelToLoad = nextLevel;
        return player.transform;
    }

    /// <summary>An enemy under a parent that also holds its patrol points, 2 to either side.</summary>
    static T Enemy<T>(string name, float x) where T : MonoBehaviour, new()
    {
        // The patrol points become siblings of the enemy under this parent, not its children, so
        // they stay put while the enemy moves.
        var patrol = new GameObject(name + "Patrol");
        patrol.transform.position = new Vector3(x, 0.5f);
        var enemy = Box(name, 0, 0, 1, 1, "Enemy", parent: patrol.transform);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Animation>();
        return enemy.AddComponent<T>();
    }

    /// <summary>Its patrol points: points[0] on the right, points[1] on the left.</summary>
    static Transform[] Patrol(Component enemy)
    {
        var right = new GameObject("Point").transform;
        var left = new GameObject("Point").transform;
        // Both points take the enemy's parent, the patrol object made by Enemy, which is where
        // their ±2 offsets are measured from.
        right.parent = left.parent = enemy.transform.parent;
        (right.localPosition, left.localPosition) = (new Vector3(2, 0), new Vector3(-2, 0));
        return new[] { right, left };
    }

    /// <summary>A hit trigger in front of the owner (x to its side), aimed at the player.</summary>
    static Collider2D Hit(Component owner, float x, float size)
    {
        // Parented to its owner so it moves with it; x is the sideways offset, so a negative x
        // puts it on the owner's left.
        var hit = Box(owner.gameObject.name + "Hit", x, 0, size, size, trigger: true, parent: owner.transform);
        var trigger = hit.AddComponent<AttackTrigger>();
        trigger.targetTag = "Player";
        return hit.GetComponent<Collider2D>();
    }
}
