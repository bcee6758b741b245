using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SpellType;

/// <summary>
/// The host's part: the game's five scenes, built in code from the real scripts as their scene
/// files would hold them, with blank placeholder sprites.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// MenuScene stays first, because it is scene 0, the scene the host starts from.
    /// </summary>
    public static readonly (string name, Action build)[] all =
    {
        ("MenuScene", Menu),
        ("MainScene", () => Game(false)),
        ("TutorialScene", () => Game(true)),
        ("WinScene", () => End("You won: every vial is full.")),
        ("GameOverScene", () => End("Game over: the wall is broken."))
    };

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        // The position is set after parenting, so x and y are world coordinates, and the stub
        // stores the offset. Hand at (-6.6, 0.2) under Player at (-7, 0) keeps a local (0.4, 0.2).
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    static TextMeshProUGUI Text(GameObject parent, string name, string text)
    {
        var textMesh = Make(name, parent).AddComponent<TextMeshProUGUI>();
        textMesh.text = text;
        return textMesh;
    }

    static Button Button(GameObject parent, string name, Action onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // Each scene has a camera and a SceneManagerScript; only the first of those lives on.
    static void Common()
    {
        var camera = Make("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 5;
        // With orthographicSize 5 the view is 10 units high and about 17.8 wide, so x runs from
        // about -8.9 to 8.9, and the mana well at -8.7 is just inside.
        camera.aspect = 16f / 9;
        Make("SceneManager").AddComponent<SceneManagerScript>();
    }

    static void Menu()
    {
        Common();
        var canvas = Make("MenuCanvas");
        var menu = canvas.AddComponent<MenuCanvasScript>();
        menu.buttons = Make("Buttons", canvas);
        Button(menu.buttons, "Start", menu.OnStartButtonClick);
        Button(menu.buttons, "Tutorial", menu.OnPlayTutorialButtonClick);
        Button(menu.buttons, "Quit", menu.OnQuitButtonClick);
        menu.intro = Make("Intro", canvas);
        Text(menu.intro, "Story", "Elementals are marching on your wall. Type spells to stop them and fill the vials with what they leave.");
        Button(menu.intro, "Play", menu.OnPlayButtonClick);
        // Only Buttons is active at start, so Intro stays out of the Panels line until it is
        // shown.
        menu.intro.SetActive(false);
    }

    static void End(string title)
    {
        Common();
        var menu = Make("EndMenu").AddComponent<EndGameMenuScript>();
        Text(menu.gameObject, "Title", title);
        Button(menu.gameObject, "Menu", menu.BackToMenuButtonClick);
        Button(menu.gameObject, "Replay", menu.ReplayButtonClick);
        Button(menu.gameObject, "Quit", menu.QuitButtonClick);
    }

    // Objects are made in the order their Starts need: each Start reads the instances set before it.
    static void Game(bool tutorial)
    {
        Common();
        var canvasObject = Make("Canvas");
        var canvas = canvasObject.AddComponent<CanvasGameScript>();
        canvas.spellText = Text(canvasObject, "Spell", "");
        canvas.manaSlider = Make("Mana", canvasObject).AddComponent<Slider>();
        canvas.wallSlider = Make("WallHealth", canvasObject).AddComponent<Slider>();
        canvas.blinder = Make("Blinder", canvasObject).AddComponent<Image>();
        canvas.blinder.color = new Color(0, 0, 0);
        // The blinder starts black and hidden; Program lists it among the panels only while it is
        // active.
        canvas.blinder.gameObject.SetActive(false);
        canvas.vials.Add(Vial(canvasObject, "FireVial", new Color(1, 0.3f, 0), 2, EnemyTypes.FireElemental));
        canvas.vials.Add(Vial(canvasObject, "WaterVial", new Color(0, 0.4f, 1), 2, EnemyTypes.WaterElemental));
        canvas.vials.Add(Vial(canvasObject, "AirVial", new Color(0.8f, 0.9f, 1), 2, EnemyTypes.AirElemental));
        // The earth vial alone takes two enemy types, and it needs 3 rather than 2.
        canvas.vials.Add(Vial(canvasObject, "EarthVial", new Color(0.5f, 0.3f, 0.1f), 3, EnemyTypes.EarthElemental, EnemyTypes.Simple));
        if (tutorial)
        {
            canvasObject.AddComponent<CanvasGameTutorialScript>().tutorialText = Text(canvasObject, "Tutorial", "");
        }

        var manager = Make("GameManager").AddComponent<GameManagerScript>();
        var bestiary = Make("BestiaryCanvas");
        manager.bestiaryCanvas = bestiary.AddComponent<Canvas>();
        var page = bestiary.AddComponent<ChangePage>();
        page.leftEntry = Text(bestiary, "EnemyText", "");
        page.rightEntry = Text(bestiary, "EnemyText2", "");
        page.visual = Make("EnemyImage", bestiary).AddComponent<Image>();
        page.btnNext = Button(bestiary, "Next", page.NextPage);
        page.btnPrevious = Button(bestiary, "Previous", page.PreviousPage);
        Button(bestiary, "Spellbook", page.ChangeToSpellBookButtonClick);
        bestiary.SetActive(false);
        var spellbook = Make("SpellbookCanvas");
        manager.spellCanvas = spellbook.AddComponent<Canvas>();
        var book = spellbook.AddComponent<ChangePageSpellbook>();
        book.leftEntrySpellbook = Text(spellbook, "SpellText", "");
        book.rightEntrySpellbook = Text(spellbook, "SpellText2", "");
        book.visualSpellbook = Make("SpellImage", spellbook).AddComponent<Image>();
        book.visualSpellbook2 = Make("SpellImage2", spellbook).AddComponent<Image>();
        // These share their names with the bestiary's Next and Previous. Program.Command clicks
        // the first active one, so only the open book's button responds.
        book.btnNextSpellbook = Button(spellbook, "Next", book.NextPage);
        book.btnPreviousSpellbook = Button(spellbook, "Previous", book.PreviousPage);
        Button(spellbook, "Bestiary", book.ChangeToSpellBookButtonClick);
        spellbook.SetActive(false);

        // The player starts at x = -7, between the mana well at -8.7 and the wall at -5.
        var player = Make("Player", null, -7, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        // It is typed as the base script, so one set of field assignments serves both scenes; the
        // spell manager at 275 does the same.
        PlayerControllerScript controller = tutorial ? player.AddComponent<PlayerControllerTutorialScript>() : player.AddComponent<PlayerControllerScript>();
        controller.speed = 5;
        controller.bodyAnimator = Make("Body", player, -7, 0).AddComponent<Animator>();
        controller.handAnimator = Make("Hand", player, -6.6f, 0.2f).AddComponent<Animator>();
        controller.wandPosition = Make("Wand", player, -6.4f, 0.4f).transform;

        Make("WallManager").AddComponent<WallManagerScript>();
        var wall = Make("Wall", null, -5, 0);
        wall.tag = "Wall";
        // At 0.5 by 10, the wall spans the camera's full height of 10 units.
        wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 10);
        var well = Make("ManaWell", null, -8.7f, 0);
        well.tag = "ManaWell";
        well.AddComponent<BoxCollider2D>();

        SpellManagerScript spells = tutorial ? Make("SpellManager").AddComponent<SpellManagerTutorialScript>() : Make("SpellManager").AddComponent<SpellManagerScript>();
        var star = Spell<StarScript>(spells, SpellDef.WDSA, Lightning, 20, 10, "WDSA, Star: a bolt that arcs up and to the right.");
        star.spellSpeed = 4;
        star.distancePercent = 30;
        var melon = Spell<WaterMelonScript>(spells, SpellDef.WSDA, Water, 25, 15, "WSDA, Water melon: rolls straight ahead.");
        melon.spellSpeed = 10;
        melon.distancePercent = 100;
        var fan = Spell<FanScript>(spells, SpellDef.WDAS, Wind, 0, 20, "WDAS, Fan: three waves of wind.");
        foreach (float direction in new[] { -0.2f, 0, 0.2f })
        {
            // Passing null keeps the waves out of spellPrefabs, so no SpellDef.None entry reaches
            // that list. The fan deals 0 and costs 20, while each wave deals 15 and costs nothing.
            var wave = Spell<WindSpellScript>(null, SpellDef.None, Wind, 15, 0, "");
            wave.spellSpeed = 8;
            wave.distancePercent = 60;
            wave.direction = direction;
            fan.windPrefabs.Add(wave.gameObject);
        }
        var wallOfFire = Spell<WallOfFireScript>(spells, SpellDef.SAWD, Fire, 0, 25, "SAWD, Wall of fire: three letters of flame.");
        wallOfFire.waitTime = 0.2f;
        foreach (float hight in new[] { -1f, 0, 1 })
        {
            // Same pattern as the fan: the three letters at heights -1, 0 and 1 deal 20 each, and
            // the wall of fire itself costs the 25 mana.
            var letter = Spell<FireLetterScript>(null, SpellDef.None, Fire, 20, 0, "");
            letter.spellSpeed = 6;
            letter.distancePercent = 80;
            letter.hight = hight;
            wallOfFire.fireLetters.Add(letter.gameObject);
        }
        var rocket = Spell<RocketScript>(spells, SpellDef.SADW, Fire, 30, 20, "SADW, Rocket: flies straight up.");
        rocket.spellSpeed = 5;
        rocket.distancePercent = 100;
        var bong = Spell<RainbowBongScript>(spells, SpellDef.DSAW, Water, 15, 30, "DSAW, Rainbow bong: hits everything in its path.");
        bong.spellSpeed = 8;
        bong.distancePercent = 100;
        var boulder = Spell<IndyBoulderScript>(spells, SpellDef.DAWS, Physical, 40, 30, "DAWS, Boulder: rolls at you from the right, and breaks the wall too.");
        boulder.spellSpeed = 6;
        var ball = Spell<BallLightningScript>(spells, SpellDef.DASW, Lightning, 15, 35, "DASW, Ball lightning: strikes all inside it three times.");
        // This is wider than the default 1 by 1 collider, so the ball covers a 3 by 3 area.
        ball.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        ball.maxCount = 3;
        Spell<BlinderScript>(spells, SpellDef.ADSW, Physical, 0, 10, "ADSW, Blinder: darkens the screen.").blindTime = 3;

        var hole = Make("EnemyHole").AddComponent<EnemyHoleScript>();
        if (tutorial)
        {
            hole.timeToNextEnemy = 0;
            hole.enemyPrefabs.Add(Enemy<FireElementalTutorialScript>(EnemyTypes.FireElemental, "A fire elemental.", new[] { Fire }, new[] { Lightning }, new[] { Water }));
            hole.enemyPrefabs.Add(Enemy<CrackedPotterSpiderTutorialScript>(EnemyTypes.CrackedPotterSpider, "A cracked potter spider.", new SpellType[0], new SpellType[0], new SpellType[0]));
            var tutorialScript = Make("Tutorial").AddComponent<TutorialScript>();
            tutorialScript.tutorialTexts.AddRange(new[]
            {
                "Move with the arrow keys.",
                "Type a spell of W, A, S and D, then press Enter: try WDSA.",
                "A fire elemental comes: water beats fire, so cast WSDA at it.",
                "A spider comes: kill it with any spell.",
                "Spells cost mana. Walk left into the mana well to fill it faster.",
                "You are ready. Press Space."
            });
            // The tutorial ends here, so it has only the fire elemental and the spider.
            return;
        }
        hole.enemyPrefabs.Add(Enemy<EnemyScript>(EnemyTypes.Simple, "A plain creature that only walks.", new SpellType[0], new SpellType[0], new SpellType[0]));
        hole.enemyPrefabs.Add(Enemy<AirElementalScript>(EnemyTypes.AirElemental, "An air elemental sways as it flies.", new[] { Wind }, new[] { Physical }, new[] { Lightning }));
        hole.enemyPrefabs.Add(Enemy<FireElementalScript>(EnemyTypes.FireElemental, "A fire elemental pulses with heat.", new[] { Fire }, new[] { Lightning }, new[] { Water }));
        var water = Enemy<WaterElementalScript>(EnemyTypes.WaterElemental, "A water elemental throws waves ahead.", new[] { Water }, new[] { Fire }, new[] { Lightning });
        water.GetComponent<WaterElementalScript>().secondPartPrefab = Host.Prefab(Make("Wave"));
        water.GetComponent<WaterElementalScript>().secondPartPrefab.AddComponent<SpriteRenderer>();
        hole.enemyPrefabs.Add(water);
        var earth = Enemy<EarthElemental>(EnemyTypes.EarthElemental, "An earth elemental rolls faster and faster.", new[] { Physical }, new[] { Water }, new[] { Wind });
        earth.GetComponent<EarthElemental>().speed = 0.4f;
        earth.GetComponent<EarthElemental>().damage = 20;
        hole.enemyPrefabs.Add(earth);
        hole.enemyPrefabs.Add(Enemy<GrandmaScript>(EnemyTypes.Grandma, "A grandma: let her reach the wall and she mends it.", new SpellType[0], new SpellType[0], new SpellType[0]));
    }

    static VialScript Vial(GameObject canvas, string name, Color color, int requiredCount, params EnemyTypes[] types)
    {
        var vialObject = Make(name, canvas);
        var image = vialObject.AddComponent<Image>();
        image.color = color;
        // Vials start empty; a new Image here has a fillAmount of 1, which is full.
        image.fillAmount = 0;
        var vial = vialObject.AddComponent<VialScript>();
        vial.requiredTypes.AddRange(types);
        vial.requiredCount = requiredCount;
        return vial;
    }

    // A spell prefab; one that a player casts also goes in the spell manager's list.
    static T Spell<T>(SpellManagerScript spells, SpellDef definition, SpellType type, int damage, int manaCost, string text) where T : SpellScript, new()
    {
        var spellObject = Host.Prefab(new GameObject(typeof(T).Name));
        spellObject.AddComponent<Rigidbody2D>();
        spellObject.AddComponent<BoxCollider2D>();
        spellObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = typeof(T).Name };
        var spell = spellObject.AddComponent<T>();
        spell.spellDefinition = definition;
        spell.spellType = type;
        spell.damage = damage;
        spell.manaCost = manaCost;
        spell.text = text;
        // spells is null only for prefabs spawned by another spell: the fan's waves and the fire
        // letters.
        spells?.spellPrefabs.Add(spellObject);
        return spell;
    }

    static GameObject Enemy<T>(EnemyTypes type, string text, SpellType[] absorb, SpellType[] resistence, SpellType[] weak) where T : EnemyScript, new()
    {
        var enemyObject = new GameObject(type.ToString()) { tag = "Enemy" };
        enemyObject.AddComponent<Rigidbody2D>();
        enemyObject.AddComponent<BoxCollider2D>();
        var enemy = enemyObject.AddComponent<T>();
        enemy.type = type;
        enemy.speed = 0.8f;
        enemy.text = text;
        enemy.absorb.AddRange(absorb);
        enemy.resistence.AddRange(resistence);
        enemy.weak.AddRange(weak);
        // For the fire elemental this reads "Absorbs: Fire. Resists: Lightning. Weak to: Water.";
        // empty arrays leave "Absorbs: . Resists: . Weak to: ."
        enemy.text2 = $"Absorbs: {string.Join(", ", absorb)}. Resists: {string.Join(", ", resistence)}. Weak to: {string.Join(", ", weak)}.";
        enemy.spriteRenderer = Make("Sprite", enemyObject).AddComponent<SpriteRenderer>();
        enemy.spriteRenderer.sprite = new Sprite { name = type.ToString() };
        // This is a direct child of the enemy, which is the case Program.Screen skips by its
        // parent check.
        Make("Health", enemyObject).AddComponent<Slider>();
        return Host.Prefab(enemyObject);
    }
}
