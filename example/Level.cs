// The host's part: lays out one level in code, as a scene would, with each script's fields set as
// the engine's loader sets them (the private ones by name).
using System.Reflection;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Holds every object and script that the tests and the host read after frames. The constructor
/// fills all of these fields, so nothing here is null once it returns.
/// </summary>
public class Level
{
    public GameObject player, key1, key2, key1Link, key2Link, door, die, warp, maskIn, bar, border, escMenu;
    public Transform spawn, warpPoint;
    public Rigidbody2D body;
    public CharacterController2D controller;
    public Inventory_test1 inventory;
    public Animator lookW, lookB;
    public TimeSwitch timeSwitch;
    public PlayableDirector warpIn;
    public AudioSource sound;
    public Slider slider;
    public BWBar bwBar;
    public Difficulty difficulty;
    public inGameesc esc;
    public Menu menu;

    public Level()
    {
        // Clears the engine's world, the touching pairs, the held keys, the time scale, the frame
        // count, the scene and the quit flag. Each new Level therefore starts at frame 0 with only
        // its own objects. Without this, objects from an earlier level would keep getting frames
        // and trigger messages.
        Engine.Reset();
        // Layer 8 as a mask is 1 << 8 = 256. The controller, the movement script and both looks
        // are given this mask, so only colliders on layer 8 count as ground for them.
        LayerMask ground = 1 << 8;
        // A solid box 20 wide and 1 high centred at (0, -0.5) spans x -10 to 10 and has its top at
        // y 0. It is put on layer 8 to match the ground mask.
        Box("Ground", 0, -0.5f, 20, 1, false).layer = 8;

        // The player, its feet and its two looks.
        player = Make("Player", 0, 1);
        player.tag = "Player";
        body = player.AddComponent<Rigidbody2D>();
        // A capsule 2 high centred on the player at y 1 has its bottom at y 0, on the ground's
        // top. The stub's overlap test is strict, so touching edges do not block the body.
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        controller = player.AddComponent<CharacterController2D>();
        // Private serialized fields are set through Set by their exact names. Public fields are
        // assigned directly.
        Set(controller, "m_WhatIsGround", ground);
        // The GroundCheck child sits at local (0, -1), so it is at the player's feet, y 0 while
        // the player stands at y 1.
        Set(controller, "m_GroundCheck", Make("GroundCheck", 0, -1, player).transform);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controller = controller;
        Set(movement, "Lavel_Layer", ground);
        // Both looks are children at the player's origin, so they move and turn with it.
        // TimeSwitch later receives them as PlayerL and PlayerB.
        GameObject white = Make("LookW", 0, 0, player), black = Make("LookB", 0, 0, player);
        lookW = white.AddComponent<Animator>();
        Player_W w = white.AddComponent<Player_W>();
        w.playerWAnim = lookW;
        w.What_isGroundW = ground;
        lookB = black.AddComponent<Animator>();
        Player_B b = black.AddComponent<Player_B>();
        b.playerBAnim = lookB;
        b.What_isGroundB = ground;
        spawn = Make("Spawn", 0, 1).transform;
        // The spawn point is the player's start position (0, 1), so a respawn returns the player
        // to where the level began.
        player.AddComponent<dierespawn>().Spawnpoint = spawn;

        // Two keys, each with its link, and the door.
        key1 = Box("Key1", -3, 1, 1, 1, true);
        key2 = Box("Key2", 3, 1, 1, 1, true);
        key1.tag = key2.tag = "PickUpAble";
        inventory = player.AddComponent<Inventory_test1>();
        // Each link object sits 2 units above its key. The chained assignment keeps the same
        // object in the inventory and in this class's field.
        inventory.key1Link = key1Link = Make("Key1Link", -3, 3);
        inventory.key2Link = key2Link = Make("Key2Link", 3, 3);
        // These sprites are told apart only by their names. textureNull is the picture for an
        // empty slot.
        inventory.textureNull = new Sprite { name = "Null" };
        inventory.key1 = new Sprite { name = "Key1" };
        inventory.key2 = new Sprite { name = "Key2" };
        // Two slots, matching the two entries of itemNames set below. Both Image objects are at
        // the root, not under a canvas.
        inventory.images = new[] { Make("Slot1", 0, 0).AddComponent<Image>(), Make("Slot2", 0, 0).AddComponent<Image>() };
        inventory.images[0].sprite = inventory.images[1].sprite = inventory.textureNull;
        inventory.itemNames = new string[2];
        door = Box("Door", 6, 1, 1, 2, true);
        // The door's check is handed this inventory, and the names it looks for are the same names
        // given to the key sprites.
        ItemCheck check = door.AddComponent<ItemCheck>();
        check.inv = inventory;
        check.itemName1 = "Key1";
        check.itemName2 = "Key2";

        // A warp at the left end to the right end, and a Die trigger under the drop past it.
        warp = Box("Warp", -9, 1, 1, 2, true);
        // A warp at x -9 sends the player to (9, 1), just inside the ground's other end at x 10.
        warpPoint = Make("WarpPoint", 9, 1).transform;
        warp.AddComponent<warp>().point = warpPoint;
        // A box 20 wide and 2 high centred at (15, -8) spans x 5 to 25 and y -9 to -7. It is a
        // trigger, so it never stops a falling body.
        die = Box("Die", 15, -8, 20, 2, true);
        die.tag = "Die";

        // The light and dark worlds and what switches them.
        GameObject dark = Make("DarkWorld", 0, 0);
        // Only the light world is active at the start. The dark world and both masks start hidden
        // until a switch.
        dark.SetActive(false);
        maskIn = Make("MaskIn", 0, 0);
        GameObject maskOut = Make("MaskOut", 0, 0);
        maskIn.SetActive(false);
        maskOut.SetActive(false);
        timeSwitch = Make("TimeSwitch", 0, 0).AddComponent<TimeSwitch>();
        timeSwitch.PlayerL = white;
        timeSwitch.PlayerB = black;
        timeSwitch.LightSceneObject = Make("LightWorld", 0, 0);
        timeSwitch.DarkSceneObject = dark;
        timeSwitch.MaskIn = maskIn;
        timeSwitch.MaskOut = maskOut;
        // The same director is kept in warpIn, so the host can read whether the switch played it.
        timeSwitch.WarpIn = warpIn = Make("WarpIn", 0, 0).AddComponent<PlayableDirector>();
        timeSwitch.WarpOut = Make("WarpOut", 0, 0).AddComponent<PlayableDirector>();
        timeSwitch.SwitchSound = sound = Make("SwitchSound", 0, 0).AddComponent<AudioSource>();
        timeSwitch.timeLimit = 2;

        // The interface: the timer bar, the difficulty, the menus.
        bar = Make("Bar", 0, 0);
        slider = bar.AddComponent<Slider>();
        bwBar = bar.AddComponent<BWBar>();
        bwBar.slider = slider;
        bwBar.SetMaxBar(10);
        border = Make("Border", 0, 0);
        difficulty = Make("Difficulty", 0, 0).AddComponent<Difficulty>();
        difficulty.bar = bar;
        difficulty.border = border;
        // The timer reads the slider, the time switch and the difficulty handed to it here.
        Timer_Switch timer = Make("Timer", 0, 0).AddComponent<Timer_Switch>();
        timer.bar = slider;
        timer.skill = timeSwitch;
        timer.diff = difficulty;
        escMenu = Make("EscMenu", 0, 0);
        // The pause menu starts hidden. The host's and tests' state reads depend on activeSelf
        // here.
        escMenu.SetActive(false);
        GameObject canvas = Make("Canvas", 0, 0);
        esc = canvas.AddComponent<inGameesc>();
        esc.escMenu = escMenu;
        // Both button scripts share one canvas object. The host's "click NAME" searches these two
        // scripts for a method of that name.
        menu = canvas.AddComponent<Menu>();
        RayCastScript eye = Make("Eye", 8, 1).AddComponent<RayCastScript>();
        // The cast to LayerMask is needed because FieldInfo.SetValue applies no implicit
        // conversion, and a boxed int would not fit a LayerMask field. Mask 1 selects layer 0
        // only, which every object here has except the ground.
        Set(eye, "TargetLayer", (LayerMask)1);
        eye.distanceRaycast = 5;
    }

    // A new object at (x, y), in its parent's space when it has one.
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the root, and its local position is its world
        // position.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool isTrigger)
    {
        GameObject go = Make(name, x, y);
        // The box's centre is the object's position, so x and y are the box's centre, not its
        // corner.
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return go;
    }

    static void Set(object script, string field, object value)
    {
        // GetField returns null for a name that is not a private instance field declared on the
        // script's own type, and then this call throws. A misspelt field name fails at once, not
        // silently.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
