/*
 * Does the engine editor's part for the example: builds the scenes End, Game and Kitchen in code,
 * sets the fields and button listeners a scene file would, and registers the prefabs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The characters, in the same order in the shop and in JGameManager.characers.</summary>
    public static readonly string[] characters = { "Frog", "Cat", "Fox" };
    public const float characterSpacing = 3;

    public static void Register()
    {
        // The order here sets the scene indexes: End 0, Game 1, Kitchen 2.
        Engine.AddScene("End", BuildEnd);
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Kitchen", BuildKitchen);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // Set after parenting, so x and y are relative to the parent; an object made with active
        // false still exists, and Engine.ActiveObjects skips it and its children.
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent = null) => Add<Text>(name, parent);

    static void Btn(string name, GameObject parent, UnityAction onClick, bool tapSound = true)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        // Buttons made with tapSound false get only the listener and no ButtonScript; every
        // kitchen button is made this way.
        if (tapSound) go.AddComponent<ButtonScript>();
    }

    static void Sounds()
    {
        SoundManager sound = Add<SoundManager>("SoundManager");
        // Every public AudioSource field of SoundManager gets its own AudioSource on the same
        // object, so a field added to SoundManager is filled without a change here.
        foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            field.SetValue(sound, sound.gameObject.AddComponent<AudioSource>());
    }

    static void BuildEnd()
    {
        Sounds();
        ScoreManager score = Add<ScoreManager>("ScoreManager");
        score.scoreText = Label("Score");
        score.bestScoreText = Label("Best");
        score.coinsText = Label("Coins");
        MenuManager menu = Add<MenuManager>("MenuManager");

        // The panel sits at x = 50 (SaveData's default) with the first character at the centre.
        Shop shop = Add<Shop>("Shop");
        ScrollRect scroll = Add<ScrollRect>("Scroll View");
        GameObject panel = Obj("Shop Panel", scroll.gameObject);
        // The scroll view's content and the shop's panel are one transform, so the scroll view and
        // Shop work on the same object.
        scroll.content = shop.panel = panel.transform;
        shop.characters = characters.Select((charName, i) =>
        {
            CharacterShop character = Add<CharacterShop>(charName, panel);
            // Character i sits at local x 3i − 50: for Fox, i = 2, that is −44, or world x 6 with
            // the panel at 50.
            character.transform.localPosition = new Vector3(i * characterSpacing - 50, 0);
            // index is the character's place both in shop.characters and in characters, the order
            // ShowCharacter indexes by.
            character.index = i;
            character.price = i * 30;
            character.charName = charName;
            return character;
        }).ToArray();
        shop.priceText = Label("Price");
        Btn("Buy", null, shop.BuyCharacter);
        Btn("Play", null, menu.Play);

        Achievements achievements = Add<Achievements>("Achievements");
        GameObject achievementsPanel = Obj("Achievements Panel", active: false);
        // The achievements panel starts inactive, so its five fade panels and the Close button
        // stay out of the active objects until it is opened.
        achievements.fadePanels = Enumerable.Range(0, 5).Select(i => Obj("Fade Panel " + i, achievementsPanel)).ToArray();
        Btn("Open Achievements", null, () => menu.OpenPanel(achievementsPanel));
        Btn("Close Achievements", achievementsPanel, () => menu.ClosePanel(achievementsPanel));
    }

    static void BuildGame()
    {
        GameObject camera = Obj("Main Camera");
        // The MainCamera tag is what Camera.main looks for; Program reads the camera's y through
        // it.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        // A child of the camera at local (2, 4.5), so the coin target moves with the camera.
        Obj("Coin Target", camera, 2, 4.5f).tag = "CoinTarget";
        Sounds();
        Add<UnityAnalyticsIntegration>("Analytics");
        Add<AdsManager>("AdsManager");

        BGManagerJump background = Add<BGManagerJump>("BGManager");
        background.backSprites = Enumerable.Range(0, 5).Select(i => Resources.Load<Sprite>("Sprites/Backgrounds/back" + i)).ToArray();
        background.decals = new GameObject[0];
        // Two tiles 10 units tall, at y 0 and 10, cover 20 units of height at the start.
        for (int i = 0; i < 2; i++)
        {
            SpriteRenderer tile = Add<SpriteRenderer>("Background " + i);
            tile.transform.position = new Vector3(0, i * 10);
            tile.size = new Vector2(6, 10);
            tile.sprite = background.backSprites[0];
            tile.gameObject.AddComponent<JumpBackground>();
        }

        JGameManager game = Add<JGameManager>("JGameManager");
        game.scoreText = Label("Score");
        game.coinsText = Label("Coins");
        game.questionPanel = Obj("Question Panel");
        game.respCounter = Counter("Respawn Counter", game.questionPanel);
        Btn("Free Respawn", game.questionPanel, game.FreeRespawn);
        Btn("Money Respawn", game.questionPanel, game.MoneyRespawn);
        game.multiplyCoinsPanel = Obj("Multiply Coins Panel");
        game.chooseCoinsText = Label("Choose Coins", game.multiplyCoinsPanel);
        game.chooseDoubleCoinsText = Label("Choose Double Coins", game.multiplyCoinsPanel);
        game.howMoneyCounter = Counter("Money Counter", game.multiplyCoinsPanel);
        Btn("Keep Coins", game.multiplyCoinsPanel, game.GetCurrentCoins);
        Btn("Double Coins", game.multiplyCoinsPanel, game.GetMultiplyCoins);
        game.notEnoughCoins = Obj("Not Enough Coins Panel");
        // Only the pause and tutorial panels start inactive; the question, multiply coins and not
        // enough coins panels start active.
        game.pausePanel = Obj("Pause Panel", active: false);
        Btn("UnPause", game.pausePanel, game.UnPause);
        Btn("Restart", game.pausePanel, game.Restart);
        Btn("Pause", null, game.Pause);
        game.tutorialPanel = Obj("Tutorial Panel", active: false);
        Btn("Close Tutorial", game.tutorialPanel, game.CLoseTutorial);
        game.achievemtPanel = Add<Animator>("Achievement Panel").gameObject;
        game.charSpawnPoint = Obj("Spawn Point", null, 0, 3).transform;
        // One prefab per name in characters, in the shop's order, so the shop's current index
        // picks the same character here.
        game.characers = characters.Select(Character).ToArray();

        // Five platform prefabs; the Double ones are 2.4 wide, twice the 1.2 of the others.
        Platform("platform_static", PlatformsBehaviour.Platforms.simple, 1.2f);
        Platform("platform_destr", PlatformsBehaviour.Platforms.destroyable, 1.2f);
        Platform("platform_accel", PlatformsBehaviour.Platforms.acceleration, 1.2f);
        Platform("platform_staticDouble", PlatformsBehaviour.Platforms.simple, 2.4f);
        Platform("platform_accelDouble", PlatformsBehaviour.Platforms.acceleration, 2.4f);
        Add<PaltformManager>("Platform Manager");
    }

    static CircleCounter Counter(string name, GameObject parent)
    {
        Add<Image>(name, parent);
        // The Image object is made as a named child, then found again by that name to take the
        // CircleCounter; the names under each panel differ, so the lookup finds the one just made.
        return parent.transform.FindChild(name).gameObject.AddComponent<CircleCounter>();
    }

    static GameObject Character(string name)
    {
        GameObject player = Obj(name);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        // A 0.6 box, so on landing the engine puts the player's centre 0.3 above the platform's
        // top.
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Characters/" + name);
        player.AddComponent<JumpPlayerControl>();
        return Engine.Prefab(player);
    }

    static void Platform(string name, PlatformsBehaviour.Platforms type, float width)
    {
        GameObject platform = Obj(name);
        platform.tag = "Ground";
        // 0.3 tall, so the top is 0.15 above the platform's centre; with the 0.6 player box, a
        // landed player's centre is 0.45 above the platform's centre.
        platform.AddComponent<BoxCollider2D>().size = new Vector2(width, 0.3f);
        platform.AddComponent<Animator>();
        PlatformsBehaviour behaviour = platform.AddComponent<PlatformsBehaviour>();
        behaviour.platformsType = type;
        platform.AddComponent<Destroyer>();

        // The coin starts inactive, 0.6 above the platform, and Engine.ActiveObjects skips it
        // until it is switched on.
        behaviour.coin = Obj("Coin", platform, 0, 0.6f, false);
        behaviour.coin.tag = "PickUp";
        BoxCollider2D trigger = behaviour.coin.AddComponent<BoxCollider2D>();
        // As a trigger it gives OnTriggerEnter2D in the engine's physics instead of a surface to
        // land on.
        trigger.isTrigger = true;
        trigger.size = new Vector2(0.4f, 0.4f);
        behaviour.coin.AddComponent<Coins>();
        Resources.Register("Prefabs/Jump/" + name, platform);
    }

    static void BuildKitchen()
    {
        // Each room name gives a UI panel "NAME UI" and a room object of the same name.
        string[] rooms = { "Kitchen", "Bedroom", "Bathroom" };
        UIManager ui = Add<UIManager>("UIManager");
        ui.roomPanels = rooms.Select((room, i) => Obj(room + " UI", active: i == 0)).ToArray();
        Add<Stats>("Stats");

        // Inventory comes before the rooms, so its Start fills the slots before CurrentItem's Start.
        Inventory inventory = Add<Inventory>("Inventory");
        GameObject slot = Obj("Slot");
        slot.AddComponent<Image>();
        inventory.inventorySlot = Engine.Prefab(slot);
        GameObject item = Obj("Item");
        item.AddComponent<Image>();
        item.AddComponent<ItemData>();
        Label("Amount", item);
        inventory.inventoryItem = Engine.Prefab(item);
        GameObject add = Obj("Add Button");
        add.AddComponent<Image>();
        add.AddComponent<AddButton>();
        inventory.addButton = Engine.Prefab(add);

        GameManager manager = Add<GameManager>("GameManager");
        manager.rooms = rooms.Select(room => new Room { roomObj = Obj(room) }).ToList();
        Btn("Next Room", null, manager.NextRoom, false);
        Btn("Prev Room", null, manager.PrevRoom, false);

        GameObject kitchen = manager.rooms[0].roomObj;
        // The buy buttons sit in an inactive panel under the kitchen, so they are not active
        // objects until that panel is opened.
        GameObject shopPanels = Obj("Shop Panels", kitchen, active: false);
        foreach (Item food in ItemDatabase.dataBase)
            Btn("Buy " + food.Name, shopPanels, () => inventory.AddItem(food.ID), false);
        GameObject fridge = Obj("Fridge Panel", kitchen);
        Obj("Food Panel", fridge);
        // The fridge panel, with its Food Panel child, is the inventory's panel.
        inventory.inventoryPanel = fridge;
        Btn("Fridge", kitchen, () => fridge.SetActive(true), false);

        // Current Item is a child of the kitchen object, so it is active only while that object
        // is.
        CurrentItem current = Add<CurrentItem>("Current Item", kitchen);
        current.gameObject.AddComponent<Image>();
        current.ammountCurrentItem = Label("Current Amount", current.gameObject);
        Btn("Next Food", kitchen, current.NextItem, false);
        Btn("Prev Food", kitchen, current.PrevItem, false);
    }
}
