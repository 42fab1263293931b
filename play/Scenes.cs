// Builds the scenes in code, with the objects and the values that the inspector would hold: the engine's scene files are not part of the project.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Host.Load while loading is set, so AddComponent wakes nothing. Awake
/// and OnEnable come only after the whole scene stands, with every field below already filled.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Without this guard, a second call would add the names to the build order again.
    /// </summary>
    static bool registered;
    /// <summary>
    /// One mixer serves the whole run; it is handed to the start menu and printed by Program's
    /// show.
    /// </summary>
    public static readonly AudioMixer mixer = new AudioMixer();

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // The build order gives StartMenu index 0, Game index 1 and EndMenu index 2, as
        // SceneManager.LoadScene(int) sees them; MazeManager2 can be opened by name only.
        Host.AddScene("StartMenu", StartMenuScene);
        Host.AddScene("Game", GameScene);
        Host.AddScene("EndMenu", EndMenuScene);
        Host.AddScene("MazeManager2", MazeManager2Scene, false);
    }

    static void StartMenuScene()
    {
        GameObject music = new GameObject("Music") { tag = "Music" };
        // Three AudioSources are added in this order, with volumes 0.5, 0.5 and 1, and
        // GetComponents returns them in that order.
        foreach (float volume in new[] { 0.5f, 0.5f, 1 }) music.AddComponent<AudioSource>().volume = volume;
        // MusicClass is added after the sources, so all of them are there when it wakes.
        music.AddComponent<MusicClass>();

        GameObject menuObject = new GameObject("StartMenu");
        StartMenu menu = menuObject.AddComponent<StartMenu>();
        // panelMenu stays active, while the other three panels start hidden.
        menu.panelMenu = Host.Child(menuObject, "panelMenu");
        menu.panelSettings = Inactive(menuObject, "panelSettings");
        menu.panelHowToPlay = Inactive(menuObject, "panelHowToPlay");
        menu.panelBlackout = Inactive(menuObject, "panelBlackout");
        menu.audioMixer = mixer;
        // This is the only Scrollbar in this scene, so it is the one Program's scroll command
        // sets.
        menu.scrollbar = Host.Child(menu.panelMenu, "Scrollbar").AddComponent<Scrollbar>();
        // menu.commands is not created here. AddComponent runs Host.Serialize, which gives a null
        // public or [SerializeField] List<> field an empty list. Ten labels, Command0 to Command9,
        // go in under the settings panel.
        for (int i = 0; i < 10; i++) menu.commands.Add(Label(menu.panelSettings, "Command" + i));
    }

    /// <summary>
    /// Objects are created in this order, which is also the order in which Awake, Start and Update
    /// reach them.
    /// </summary>
    static void GameScene()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        MazeManager maze = new GameObject("MazeManager").AddComponent<MazeManager>();
        ItemsManager items = new GameObject("ItemsManager").AddComponent<ItemsManager>();
        Game game = new GameObject("Game").AddComponent<Game>();
        GameObject cameraObject = new GameObject("Main Camera");
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };

        manager.mazeManager = maze;
        // Player 1 comes first in the list. Both players are prefabs, kept out of the scene until
        // something instantiates them.
        manager.players = new List<GameObject> { Player(1), Player(2) };
        manager.maxScore = 3;
        manager.hitDistance = 1;

        // Set reaches private fields, as the inspector does for serialized ones.
        Set(maze, "gameManager", manager);
        maze.caseRecttest = Tile("Border");
        maze.caseHexatest = Tile("Hexa Border");
        // The tags Wall 1 and Wall 2 are what Program's Mark turns into '.' and '~'; the border
        // tiles stay Untagged and show '#'.
        maze.casetestsRect = new List<GameObject> { Tile("Colour 1", "Wall 1", 9), Tile("Colour 2", "Wall 2", 10) };
        maze.casetestsHexa = new List<GameObject> { Tile("Hexa Colour 1", "Wall 1", 9), Tile("Hexa Colour 2", "Wall 2", 10) };

        Set(items, "gameManager", manager);
        // The value is passed as a float, because FieldInfo.SetValue throws ArgumentException when
        // the boxed value's type does not fit the field.
        Set(items, "minSpawnDistance", 2f);
        // There is one list for each player, with four blank sprites apiece.
        items.spritesObjectives = new List<ItemsManager.ListSprite> { Sprites(), Sprites() };
        // Each player gets three objective prefabs.
        Set(items, "prefabsObjectives", new List<ItemsManager.GOArray> { Objectives(1), Objectives(2) });

        // Each label is a child of the Game object and goes into the Game field of the same name.
        foreach (string label in new[] { "p1Item1", "p1Item2", "p1Item3", "p2Item1", "p2Item2", "p2Item3", "cd1", "cd2" }) Set(game, label, Label(game.gameObject, label));
        game.optionsPanel = Inactive(game.gameObject, "optionsPanel");

        // The camera and the zoom script share one object.
        cameraZoom zoom = cameraObject.AddComponent<cameraZoom>();
        zoom.cam = cameraObject.AddComponent<Camera>();
        zoom.mazemanager = maze;

        // The centre of the board that GameManager will ask for.
        enemy.transform.position = PlayerPrefs.GetInt("mode") == 1 ? new Vector3(4.5f, 9 * Mathf.Sqrt(0.75f), 0) : new Vector3(9.5f, 9.5f, 0);
        // The enemy's position is fixed by whatever mode PlayerPrefs held when the scene was
        // built. A mode never set reads as 0 and gives the square centre (9.5, 9.5); mode 1 gives
        // the hexagon centre, about (4.5, 7.79).
        enemy.AddComponent<Enemy>();
        enemy.AddComponent<Collider2D>().isTrigger = true;
    }

    static void EndMenuScene()
    {
        GameObject menuObject = new GameObject("EndMenu");
        // EndMenu gets its winText label before it wakes.
        menuObject.AddComponent<EndMenu>().winText = Label(menuObject, "winText");
    }

    static void MazeManager2Scene()
    {
        MazeManager2 maze = new GameObject("MazeManager2").AddComponent<MazeManager2>();
        // The tile prefab gets a Renderer, so its clones show on the board as R or B by material
        // colour.
        maze.casetest = Host.Prefab("Hexagon");
        maze.casetest.AddComponent<Renderer>();
        maze.casetests = new List<GameObject> { Tile("Hexa Colour 1", "Wall 1", 9), Tile("Hexa Colour 2", "Wall 2", 10) };
    }

    static GameObject Player(int id)
    {
        // Players are prefabs: they get no message and are not listed until they are cloned.
        GameObject player = Host.Prefab("Player " + id);
        player.layer = 8;
        PlayerManager manager = player.AddComponent<PlayerManager>();
        manager.id = id;
        // The animator field is filled through Set, which reaches private fields too.
        Set(manager, "animator", player.AddComponent<Animator>());
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        // Children of a prefab are outside the scene too, because Child copies the parent's
        // inScene.
        foreach (string light in new[] { "Front Light", "Back Light" }) Host.Child(player, light).AddComponent<Light>().spotAngle = 50;
        return player;
    }

    /// <summary>
    /// Makes a prefab tile with a Collider2D, which Program's Mark shows by its tag. With the
    /// defaults it is an Untagged border on layer 0.
    /// </summary>
    static GameObject Tile(string name, string tag = "Untagged", int layer = 0)
    {
        GameObject tile = Host.Prefab(name);
        tile.tag = tag;
        tile.layer = layer;
        tile.AddComponent<Collider2D>();
        return tile;
    }

    // Objectives of type 1, 2 and 3 for one player.
    static ItemsManager.GOArray Objectives(int player)
    {
        List<GameObject> objectives = new List<GameObject>();
        for (int type = 1; type <= 3; type++)
        {
            // Names run as Objective player.type, so player 2's third type is Objective 2.3.
            GameObject objective = Host.Prefab("Objective " + player + "." + type);
            objective.tag = "Item";
            objective.AddComponent<Objective>().type = type;
            objective.AddComponent<Collider2D>().isTrigger = true;
            // A SpriteRenderer is also a Renderer, but Mark tests for Objective first, so these
            // still show as objectives.
            objective.AddComponent<SpriteRenderer>().sprite = new Sprite();
            objectives.Add(objective);
        }
        return new ItemsManager.GOArray { gameObjects = objectives };
    }

    // Blank placeholders for the missing art.
    static ItemsManager.ListSprite Sprites() => new ItemsManager.ListSprite { sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite(), new Sprite() } };

    /// <summary>
    /// The panel sits in the scene but inactive, so Wake skips its components until SetActive(true)
    /// shows it.
    /// </summary>
    static GameObject Inactive(GameObject parent, string name)
    {
        GameObject panel = Host.Child(parent, name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Makes a child carrying a TextMeshProUGUI, which Program's show prints along with its text.
    /// </summary>
    static TextMeshProUGUI Label(GameObject parent, string name) => Host.Child(parent, name).AddComponent<TextMeshProUGUI>();

    // What the inspector sets, private serialized fields too.
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
