/*
 * Builds scene 0 entirely in code. Register hands Build to the engine under index 0 and binds four
 * input axes; Build then creates the managers, the canvas menus, hidden enemy templates, both
 * players and every puzzle, enemy and boss object. Small helpers do the repeated work: Make
 * creates and places objects, Collider and Sprite add parts, and Set writes serialized fields
 * through reflection. BuildMenus runs before the players because it returns the two HUDs and the
 * transfer images that the players and ItemTransferManager need. The bullet and enemy templates
 * are made before the turret, spawners and boss that point at them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Scene 0 built in code, as the Unity scene would hold it. The world lies in the x-y plane:
/// the players start at the origin with the pickups beside them, the terminal and the pressure
/// plate to the right, the turret above, the enemy group further right and the boss arena last.
/// Prefabs sit under an inactive root, so that only their instances run.
/// </summary>
public static class Scene0
{
    /// <summary>
    /// Build loads each name from Resources into SoundManager.clips. PlaySound later matches a
    /// clip's asset name against the string it is given, so these are the names callers must pass.
    /// </summary>
    public static readonly string[] SoundNames =
    {
        "Step0", "Step1", "PlayerHurt", "HorsOnde", "ItemPickedUp", "ItemSwitched", "ItemSwitchAttemptActive",
        "ItemSwitchAttemptFailed", "RobotHurt", "RobotDeath", "RobotShoot", "PressurePlatePressed",
        "BossRobotDeath", "RobotBossShoot"
    };

    /// <summary>
    /// Engine.LoadScene indexes the registered scenes directly, so scene 0 can be loaded only after
    /// this call. Each pair of axes gets its own key set: letter keys for the axes ending in 1,
    /// arrow keys for those ending in 2.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, Build);
        Input.SetAxis("Horizontal1", "A", "D");
        Input.SetAxis("Vertical1", "S", "W");
        Input.SetAxis("Horizontal2", "LeftArrow", "RightArrow");
        Input.SetAxis("Vertical2", "DownArrow", "UpArrow");
    }

    /// <summary>
    /// SetParent with false keeps local values, so x and y are relative to the parent, or world
    /// positions when parent is null. Passing active as false hides the object and everything under
    /// it.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>Sets a field that the Unity scene would have serialized, private ones included.</summary>
    static void Set(object target, string field, object value)
    {
        // If the target's type declares no field of that name, GetField returns null and SetValue
        // throws, so a renamed field fails as soon as Build runs. Private fields declared on a
        // base class are not found, because reflection returns only the type's own private fields.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Trigger circles are used for pickups, bullets, plates and spawners, and solid ones for
    /// bodies, the terminal and the boss.
    /// </summary>
    static CircleCollider2D Collider(GameObject go, float radius, bool trigger)
    {
        var col = go.AddComponent<CircleCollider2D>();
        col.radius = radius;
        col.isTrigger = trigger;
        return col;
    }

    static SpriteRenderer Sprite(Transform parent, string name)
    {
        return Make(name, parent).AddComponent<SpriteRenderer>();
    }

    static void Build()
    {
        Make("UIController").AddComponent<UIController>();
        Make("EventSystem").AddComponent<EventSystem>();
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        // Select keeps the order of SoundNames. Resources.Load gives null for a name it cannot
        // find, so that slot of clips is null.
        sound.clips = SoundNames.Select(Resources.Load<AudioClip>).ToArray();
        Set(sound, "m_source", sound.gameObject.AddComponent<AudioSource>());
        Make("EndCutscene").AddComponent<EndCutscene>();

        Transform canvas = Make("Canvas").transform;
        // The menus are built first because their outputs, the two HUDs and the transfer images,
        // are wired into the players and the transfer manager below.
        BuildMenus(canvas, out GameUI ui1, out GameUI ui2, out Image charge, out Image transferItem);

        Transform prefabs = Make("Prefabs", null, 0, 0, false).transform;
        GameObject bullet = Make("EnemyBullet", prefabs);
        bullet.AddComponent<EnemyBullet>();
        Collider(bullet, 0.2f, true);
        Sprite(bullet.transform, "Sprite");
        // The arguments are health, attack range and detection range. For example, the robot has 3
        // health, attacks within 4 and detects within 6.
        GameObject robot = Enemy<BaseRobotEnemy>(prefabs, "Robot", 3, 4, 6);
        robot.GetComponent<BaseRobotEnemy>().bullet = bullet;
        GameObject flying = Enemy<BaseFlyingEnemy>(prefabs, "Flying", 2, 0.5f, 6);
        flying.GetComponent<BaseFlyingEnemy>().bullet = bullet;
        Make("ShootingPoint", flying.GetComponent<BaseEnemy>().model.transform, 0, 0.3f);
        GameObject charger = Enemy<BasicChargingEnemy>(prefabs, "Charger", 5, 2, 6);

        // The camera is placed at the arena's x of 40 and left inactive. Both players receive it
        // as soloCamera.
        var solo = Make("SoloCamera", null, 40, 0, false).AddComponent<Camera>();
        PlayerCharacter p1 = Player("Player1", 0, 0, ui1, solo);
        PlayerCharacter p2 = Player("Player2", 0, -3, ui2, solo);
        var assigner = Make("PlayersAssigner").AddComponent<PlayersAssigner>();
        Set(assigner, "m_player1", p1.gameObject);
        Set(assigner, "m_player2", p2.gameObject);
        // Each player gets its own camera and AudioListener. Both cameras start at the same spot.
        Set(assigner, "m_player1Camera", PlayerCamera("Camera1"));
        Set(assigner, "m_player2Camera", PlayerCamera("Camera2"));
        var transfer = Make("ItemTransferManager").AddComponent<ItemTransferManager>();
        Set(transfer, "m_player1", p1);
        Set(transfer, "m_player2", p2);
        Set(transfer, "m_transmissionChargeIndicator", charge);
        Set(transfer, "m_transmissionItemImage", transferItem);

        // The four pickups sit at x of -3 and 3 on the two players' rows, y 0 and -3.
        Pickup(Lootable.Items.Gun, -3, 0);
        Pickup(Lootable.Items.Glove, -3, -3);
        Pickup(Lootable.Items.Shield, 3, 0);
        Pickup(Lootable.Items.KeyCard, 3, -3);

        // KeyCard uses OverlapCircleAll with radius 1.5 around the player, and this collider has
        // radius 0.5, so the card works when the player is within 2 of (6, -3). For example, a
        // player at (4.2, -3) is 1.8 away: the search circle reaches x 5.7, which overlaps the
        // collider's edge at 5.5.
        var terminal = Make("Terminal", null, 6, -3).AddComponent<KeyCardTerminal>();
        Collider(terminal.gameObject, 0.5f, false);
        terminal.SpriteTerminalOn = Sprite(terminal.transform, "On");
        terminal.TogglableObject = Door("Door", 8, -3);
        // The same pattern as the terminal, one row up: the plate at (6, 3) toggles the laser two
        // units to its right.
        Plate("Plate", null, 6, 3).TogglableObject = Laser("Laser", 8, 3);

        var turret = Make("Turret", null, 0, 12).AddComponent<TurretEnemy>();
        turret.bullet = bullet;
        turret.shootTimer = 2;
        turret.shootSpeed = 0.2f;
        turret.shootCooldown = 1;
        // A solid collider of radius 0.5 sits two units below the turret.
        Collider(Make("Tilemap", null, 0, 10), 0.5f, false);

        // Spawner offsets are local to the group, so the robot spawner sits at (14, 3), the flying
        // one at (14, -3) and the charger's at (16, 0). Both toggled objects and the inactive
        // cleared marker are at x 20.
        var group = Make("EnemyGroup", null, 16, 0).AddComponent<EnemyGroup>();
        group.TogglableObjects = new TogglableObject[] { Door("GroupDoor", 20, 0), Laser("GroupLaser", 20, 3) };
        group.ObjectToActivate = Make("GroupCleared", null, 20, 0, false);
        Spawner(group.transform, "RobotSpawner", -2, 3, robot);
        Spawner(group.transform, "FlyingSpawner", -2, -3, flying);
        Spawner(group.transform, "ChargerSpawner", 0, 0, charger);

        // The two unlock plates are at (26, ±3), and the two boss doors are just right of them at
        // (28, ±1).
        var unlock = Make("BossDoorUnlock", null, 26, 0).AddComponent<BossDoorUnlockController>();
        unlock.PressurePlates = new[] { Plate("UnlockPlate1", null, 26, 3), Plate("UnlockPlate2", null, 26, -3) };
        unlock.Doors = new[] { Door("BossDoor1", 28, 1), Door("BossDoor2", 28, -1) };

        Transform arena = Make("Arena", null, 40, 0).transform;
        var spawner = Make("BossSpawner", arena).AddComponent<BossSpawner>();
        // The spawner sits at the arena's origin (40, 0) with a trigger circle of radius 3.
        Collider(spawner.gameObject, 3, true);
        spawner.BossDoorUnlockController = unlock;
        spawner.Prefab = Boss(prefabs, bullet, charger, flying).transform;
        spawner.bossMusic = Resources.Load<AudioClip>("BossMusic");
        // Music gets its own AudioSource, separate from the SoundManager's, so the boss music and
        // the one-shot effects play on different sources.
        spawner.musicSource = Make("Music").AddComponent<AudioSource>();
        // Two groups of four plates, left and right of the boss: the boss lights one of each.
        for (int i = 0; i < 8; i++)
        {
            // For example, i 0 gives (-4.35, -5.35) and i 3 gives (-3.65, -4.65). i 5 gives (4.35,
            // -5.35). Each group is a 2 by 2 square with 0.7 spacing around local (±4, -5), which
            // is world (36, -5) and (44, -5).
            Plate("ArenaPlate" + i, arena, (i < 4 ? -4 : 4) + (i % 2 == 0 ? -0.35f : 0.35f), -5 + (i % 4 < 2 ? -0.35f : 0.35f));
        }

        GameObject wheel = Make("Wheel", null, -10, 10);
        // The wheel uses the 3D Rigidbody, not Rigidbody2D like the players and enemies.
        wheel.AddComponent<Rigidbody>();
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 20;
        wheelController.motionVectorRenderer = Make("MotionVectors", wheel.transform).AddComponent<MeshRenderer>();
        wheelController.motionVectorRenderer.material = new MaterialFactory().Get("Hidden/Post FX/Motion Vectors");
    }

    /// <summary>
    /// Every menu keeps its visuals under an inactive Content child. Its transition animations sit
    /// on that content or on objects beneath it.
    /// </summary>
    static void BuildMenus(Transform canvas, out GameUI ui1, out GameUI ui2, out Image charge, out Image transferItem)
    {
        var main = Menu<MainMenu>(canvas, "MainMenu", out GameObject content);
        // The main menu is the only one flagged to open at start.
        main.openedAtStart = true;
        main.TransitionAnimations = new UIAnimationAbstract[]
        {
            Fade(content, UIAnimationEasing.EaseType.EaseOutQuad, UIAnimationEasing.EaseType.EaseInQuad),
            Anim<UIAnimationPulseScale>(Make("Title", content.transform), a => a.Target = a.transform)
        };

        var dialog = Menu<DialogMenu>(canvas, "DialogMenu", out content);
        dialog.LabelText = Make("Label", content.transform).AddComponent<Text>();
        dialog.TransitionAnimations = new UIAnimationAbstract[]
        {
            Anim<UIAnimationSlide>(content, a => { a.Target = a.transform; a.HiddenPositionOffset = new Vector3(0, -100, 0); a.EaseTypeIn = a.EaseTypeOut = UIAnimationEasing.EaseType.EaseInOutQuad; }),
            Anim<UIAnimationPunchScale>(dialog.LabelText.gameObject, a => a.Target = a.transform)
        };

        var inGame = Menu<InGameMenu>(canvas, "InGameMenu", out content);
        ui1 = Hud(content.transform, "P1UI");
        ui2 = Hud(content.transform, "P2UI");
        charge = Make("TransferCharge", content.transform).AddComponent<Image>();
        charge.gameObject.AddComponent<CanvasGroup>();
        transferItem = Make("TransferItem", content.transform).AddComponent<Image>();
        // BossBar goes on the menu object itself, which is active, so its Awake sets
        // BossBar.Instance while the bar image under the hidden content waits to be shown.
        Set(inGame.gameObject.AddComponent<BossBar>(), "m_bar", Make("BossBar", content.transform, 0, 200).AddComponent<Image>());
        inGame.TransitionAnimations = new UIAnimationAbstract[]
        {
            Anim<UIAnimationScale>(content, a => a.Target = a.transform),
            Anim<UIAnimationPulseAlpha>(charge.gameObject, a => a.Target = a.GetComponent<CanvasGroup>()),
            Anim<UIAnimationPulsePosition>(content, a => { a.Target = content.transform.Find("BossBar"); a.PulseOffset = new Vector3(0, 10, 0); })
        };

        var pause = Menu<PauseMenu>(canvas, "PauseMenu", out content);
        Make("QuitToMenu", content.transform).AddComponent<Button>().onClick.AddListener(pause.QuitToMenu);
        Make("QuitToDesktop", content.transform).AddComponent<Button>().onClick.AddListener(pause.QuitToDestkop);
        pause.TransitionAnimations = new UIAnimationAbstract[]
        {
            Anim<UIAnimationRotate>(content, a => { a.Target = a.transform; a.HiddenRotationOffset = 90; }),
            Anim<UIAnimationPunchPosition>(Make("Title", content.transform), a => { a.Target = a.transform; a.Direction = new Vector3(0, 20, 0); })
        };

        var gameOver = Menu<GameOverMenu>(canvas, "GameOverMenu", out content);
        gameOver.TransitionAnimations = new UIAnimationAbstract[] { Fade(content, UIAnimationEasing.EaseType.Linear, UIAnimationEasing.EaseType.Linear) };

        var credits = Menu<CreditMenu>(canvas, "CreditMenu", out content);
        credits.TransitionAnimations = new UIAnimationAbstract[]
        {
            Anim<UIAnimationSlide>(content, a => { a.Target = a.transform; a.HiddenPositionOffset = new Vector3(0, 300, 0); a.EaseTypeIn = UIAnimationEasing.EaseType.EaseOutQuad; }),
            Anim<UIAnimationPulseRotation>(Make("Title", content.transform), a => a.Target = a.transform)
        };
    }

    /// <summary>
    /// The menu object stays active and only its content is hidden. The returned component lives on
    /// the outer object.
    /// </summary>
    static T Menu<T>(Transform canvas, string name, out GameObject content) where T : AbstractMenu, new()
    {
        GameObject menu = Make(name, canvas);
        content = Make("Content", menu.transform, 0, 0, false);
        return menu.AddComponent<T>();
    }

    /// <summary>
    /// The setup callback runs right after the component is added. The animation is returned so it
    /// can be placed straight into a menu's TransitionAnimations array.
    /// </summary>
    static T Anim<T>(GameObject go, System.Action<T> setup) where T : UIAnimationAbstract, new()
    {
        var anim = go.AddComponent<T>();
        setup(anim);
        return anim;
    }

    static UIAnimationFade Fade(GameObject content, UIAnimationEasing.EaseType easeIn, UIAnimationEasing.EaseType easeOut)
    {
        // Each call adds a new CanvasGroup to the content, and that group becomes the fade target.
        return Anim<UIAnimationFade>(content, a => { a.Target = content.AddComponent<CanvasGroup>(); a.EaseTypeIn = easeIn; a.EaseTypeOut = easeOut; });
    }

    static GameUI Hud(Transform content, string name)
    {
        var ui = Make(name, content).AddComponent<GameUI>();
        // The two item images match the player's two item slots. The Health image is found later
        // by name in Player.
        ui.items = new[] { Make("Item0", ui.transform).AddComponent<Image>(), Make("Item1", ui.transform).AddComponent<Image>() };
        Make("Health", ui.transform).AddComponent<Image>();
        return ui;
    }

    static Camera PlayerCamera(string name)
    {
        GameObject cam = Make(name);
        // With no parent, this is a world position: ten units back from the z = 0 plane the scene
        // lies in.
        cam.transform.localPosition = new Vector3(0, 1, -10);
        cam.AddComponent<AudioListener>();
        return cam.AddComponent<Camera>();
    }

    static PlayerCharacter Player(string name, float x, float y, GameUI ui, Camera solo)
    {
        GameObject go = Make(name, null, x, y);
        go.AddComponent<Rigidbody2D>();
        Collider(go, 0.5f, false);
        var player = go.AddComponent<PlayerCharacter>();
        go.AddComponent<PlayerInputController>().m_speed = 6;
        GameObject model = Make("Model", go.transform);
        player.m_playerModelParent = model;
        player.m_animator = model.AddComponent<Animator>();
        model.AddComponent<AnimationEventHelper>();
        // BulletPoint sits at the player's origin. Gun casts its ray from it and Glove searches
        // for targets around it.
        player.m_bulletPoint = Make("BulletPoint", go.transform);
        player.gunObject = Make("Gun", model.transform, 0, 0, false);
        player.gloveObject = Make("Glove", model.transform, 0, 0, false);
        player.batteryObject = Make("Battery", model.transform, 0, 0, false);
        // The shield hangs from the player object rather than from the model. Shield.SetShielded
        // shows it only while the item is in use.
        player.shieldObject = Make("Shield", go.transform, 0, 0, false);
        player.m_ShieldAnimator = player.shieldObject.AddComponent<Animator>();
        // The two transfer lights sit half a unit to each side of the player.
        player.TransferLightLeft = Make("TransferLightLeft", go.transform, -0.5f, 0, false);
        player.TransferLightRight = Make("TransferLightRight", go.transform, 0.5f, 0, false);
        player.transfertEffect = Make("TransferEffect", go.transform).AddComponent<ParticleSystem>();
        // The player starts facing right, which is the direction Gun fires along.
        player.m_currentDirection = new Vector2(1, 0);
        player.m_playerUI = ui;
        // This lookup needs the child named Health that Hud creates.
        Set(player, "m_healthBar", ui.transform.Find("Health").GetComponent<Image>());
        player.soloCamera = solo;
        return player;
    }

    static void Pickup(Lootable.Items item, float x, float y)
    {
        // The object name is the enum name plus Pickup, for example GunPickup. The sprite is
        // loaded by the bare enum name, Gun, which is also the name BaseItem.GetSprite uses for
        // the Gun class.
        GameObject go = Make(item + "Pickup", null, x, y);
        go.AddComponent<Lootable>().ItemToLoot = item;
        Collider(go, 0.5f, true);
        Sprite(go.transform, "Sprite").sprite = Resources.Load<Sprite>(item.ToString());
    }

    static Door Door(string name, float x, float y)
    {
        var door = Make(name, null, x, y).AddComponent<Door>();
        // The two panels sit one unit to each side of the door's centre.
        door.LeftDoor = Make("Left", door.transform, -1).transform;
        door.RightDoor = Make("Right", door.transform, 1).transform;
        door.Lights = new[] { Sprite(door.transform, "Light") };
        return door;
    }

    static Laser Laser(string name, float x, float y)
    {
        var laser = Make(name, null, x, y).AddComponent<Laser>();
        laser.SpriteLaser = Sprite(laser.transform, "Beam");
        return laser;
    }

    static PressurePlate Plate(string name, Transform parent, float x, float y)
    {
        var plate = Make(name, parent, x, y).AddComponent<PressurePlate>();
        Collider(plate.gameObject, 0.5f, true);
        plate.SpriteLight = Sprite(plate.transform, "Light");
        return plate;
    }

    /// <summary>
    /// All three enemy types share speed 20, attack speed 1.5 and bullet speed 30; only health and
    /// the two ranges vary.
    /// </summary>
    static GameObject Enemy<T>(Transform prefabs, string name, int health, float attackRange, float detectionRange) where T : BaseEnemy, new()
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Rigidbody2D>();
        Collider(go, 0.5f, false);
        var enemy = go.AddComponent<T>();
        enemy.MaxHealth = health;
        enemy.MoveSpeed = 20;
        enemy.AttackSpeed = 1.5f;
        enemy.AttackRange = attackRange;
        enemy.DetectionRange = detectionRange;
        enemy.BulletSpeed = 30;
        enemy.model = Make("Model", go.transform);
        enemy.model.AddComponent<Animator>();
        enemy.model.AddComponent<MeshRenderer>();
        return go;
    }

    static void Spawner(Transform group, string name, float x, float y, GameObject prefab)
    {
        GameObject go = Make(name, group, x, y);
        // Each spawner has a trigger circle of radius 1.5.
        Collider(go, 1.5f, true);
        go.AddComponent<Spawner>().Prefab = prefab.transform;
    }

    /// <summary>
    /// The boss takes the charger template as trash and the flying one as drone.
    /// </summary>
    static GameObject Boss(Transform prefabs, GameObject bullet, GameObject trash, GameObject drone)
    {
        GameObject go = Make("Boss", prefabs);
        go.AddComponent<Rigidbody2D>();
        Collider(go, 1, false);
        var boss = go.AddComponent<LastBoss>();
        // Gun reaches this BaseEnemy through the boss's collider and then calls IsShot on the
        // LastBoss found with GetComponent, so both components must sit on the same object.
        var enemy = go.AddComponent<BaseEnemy>();
        enemy.MaxHealth = 1;
        enemy.model = Make("Model", go.transform);
        enemy.model.AddComponent<Animator>();
        enemy.model.AddComponent<MeshRenderer>();
        boss.head = Make("Head", enemy.model.transform, 0, 1);
        boss.head.AddComponent<MeshRenderer>();
        boss.bullet = bullet;
        boss.trash = trash;
        boss.drone = drone;
        boss.haloSprite = Resources.Load<Sprite>("Halo");
        boss.haloMaterial = new Material(Shader.Find("Sprites/Default"));

        // The huge bullet's trigger collider is on the same object as HugeBullet, so Glove's
        // GetComponentInParent finds it straight from the collider.
        GameObject huge = Make("HugeBullet", prefabs);
        huge.AddComponent<HugeBullet>();
        Collider(huge, 0.5f, true);
        Sprite(huge.transform, "Sprite");
        boss.bigBullet = huge;
        return go;
    }
}
