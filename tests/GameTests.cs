/*
 * xUnit facts play the game on the stubbed Unity host through the same console commands a player
 * would type: keys, "hold", "click" and "wait" go through Program.Command. Time moves only when a
 * test calls Host.Frame or Host.Run, or issues a command that advances it, so every timing check
 * is counted in frames of Host.step seconds. The helpers read the Host's shared lists and the
 * scripts' static instances, so each test must first call Begin, or StartGame for the main scene,
 * to load fresh scenes. Assertions read script fields directly, such as mana, health, phase and
 * wall health, rather than going through the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts the host afresh, loads the scenes that example/ builds and plays through
/// Program.Command, as the console does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The console's reply is returned, so a test can compare it with a message such as "Play is
    /// hidden or disabled.".
    /// </summary>
    static string Run(string line) => Program.Command(line);

    static string Scene() => SceneManager.GetActiveScene().name;

    static void Begin()
    {
        Host.Reset(Scenes.all);
        Host.Frame();
    }

    /// <summary>
    /// Start has to be clicked before Play: the first test shows that Play refuses a click until
    /// Start has been pressed.
    /// </summary>
    static void StartGame()
    {
        Begin();
        Run("click Start");
        Run("click Play");
        Host.Frame();
    }

    /// <summary>
    /// Only components on objects active in the hierarchy count, so hidden pages and inactive
    /// objects are left out. Because T is constrained to Component, != uses the stub's operator, so
    /// destroyed components drop out too.
    /// </summary>
    static List<T> All<T>() where T : Component
    {
        return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    /// <summary>
    /// The condition is checked before each frame, and at most 10000 frames run. That is 200 s at a
    /// step of 0.02 s. The final assert fails the test if the limit comes first, so the loop cannot
    /// hang.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 10000 && !done(); i++)
        {
            Host.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// The newest enemy is taken as the last one in Host.objects. This relies on new GameObjects
    /// being appended there, as the stub's constructor does.
    /// </summary>
    static EnemyScript Spawn(EnemyTypes type)
    {
        EnemyHoleScript.instance.CreateEnemy(type);
        return All<EnemyScript>().Last();
    }

    // Walks the player up or down until the wand is level with y.
    static void Align(float y)
    {
        var wand = PlayerControllerScript.instance.wandPosition;
        while (Math.Abs(wand.position.y - y) > 0.1f)
        {
            Run(wand.position.y > y ? "hold Down 1" : "hold Up 1");
        }
    }

    [Fact]
    public void MenuStartShowsTheIntroAndPlayStartsTheGame()
    {
        Begin();
        var menu = All<MenuCanvasScript>().Single();
        Assert.Equal("Play is hidden or disabled.", Run("click Play"));
        Run("click Start");
        Assert.True(menu.intro.activeSelf);
        Assert.False(menu.buttons.activeSelf);
        Run("click Play");
        // Clicking Play is enough to load the main scene once Start has shown the intro.
        Assert.Equal("MainScene", Scene());
    }

    [Fact]
    public void MenuTutorialAndQuit()
    {
        Begin();
        Run("click Tutorial");
        Assert.Equal("TutorialScene", Scene());
        Begin();
        Run("click Quit");
        // Begin runs again so that Quit is clicked on the menu rather than in the tutorial.
        Assert.True(Host.quitCalled);
    }

    [Fact]
    public void TypingAndCastingASpell()
    {
        StartGame();
        var canvas = CanvasGameScript.instance;
        Run("wdsawdsawdsa");
        // Twelve lowercase letters appear as ten capitals, so input is upper-cased and cut off at
        // ten letters.
        Assert.Equal("WDSAWDSAWD", canvas.spellText.text);
        Run("Backspace");
        // One Backspace clears the whole spell, not only its last letter.
        Assert.Equal("", canvas.spellText.text);
        Run("WDSA Return");
        Assert.Equal("", canvas.spellText.text);
        // WDSA costs 10 of the starting 100 mana.
        Assert.Equal(90, canvas.manaSlider.value);
        Assert.True(PlayerControllerScript.instance.handAnimator.GetBool("Spell"));
        Host.Run(0.38f);
        Assert.Empty(All<StarScript>());
        // The star appears between 0.38 s and 0.42 s after the cast, then rises.
        Host.Run(0.04f);
        var star = All<StarScript>().Single();
        var start = star.transform.position;
        Host.Run(0.2f);
        Assert.True(star.transform.position.y > start.y);
    }

    [Fact]
    public void NoSpellOrTooLittleManaCastsNothing()
    {
        StartGame();
        var mana = CanvasGameScript.instance.manaSlider;
        Run("WWSS Return");
        Assert.Equal(100, mana.value);
        // WWSS matches no spell, so mana stays at 100 and the hand plays no spell animation.
        Assert.False(PlayerControllerScript.instance.handAnimator.GetBool("Spell"));
        Run("DSAW Return DSAW Return DSAW Return");
        // Each DSAW costs 30, so three casts take 100 down to 10.
        Assert.Equal(10, mana.value);
        // A cost equal to the mana left is enough; then there is too little.
        Run("WDSA Return");
        Assert.Equal(0, mana.value);
        Run("WDSA Return");
        Assert.Equal(0, mana.value);
        Host.Run(0.5f);
        // Only the WDSA cast that spent the last 10 mana makes a star; the refused one adds none.
        Assert.Single(All<StarScript>());
    }

    [Fact]
    public void ASpellHitsAnEnemyInItsPath()
    {
        StartGame();
        var enemy = Spawn(EnemyTypes.Simple);
        Align(enemy.transform.position.y);
        Run("WSDA Return");
        RunUntil(() => enemy.health < 100);
        // One WSDA hit takes 25 from a Simple enemy's 100.
        Assert.Equal(75, enemy.health);
    }

    [Fact]
    public void FanSendsWavesAndWallOfFireSendsLetters()
    {
        StartGame();
        Run("WDAS Return");
        Host.Run(0.42f);
        var waves = All<WindSpellScript>();
        Assert.Equal(3, waves.Count);
        float x = waves[0].transform.position.x;
        Host.Run(0.2f);
        // The first wave moves more than one unit right within 0.2 s, and by 1.42 s no FanScript
        // remains.
        Assert.True(waves[0].transform.position.x > x + 1);
        Host.Run(0.8f);
        Assert.Empty(All<FanScript>());
        Run("SAWD Return");
        Host.Run(0.42f);
        Assert.Single(All<FireLetterScript>());
        Host.Run(0.4f);
        var letters = All<FireLetterScript>();
        Assert.Equal(new[] { -1f, 0, 1 }, letters.Select(l => l.hight));
        // One letter exists at 0.42 s and three by 0.82 s, at heights -1, 0 and 1. The third is
        // over 1.5 units above the first.
        Assert.True(letters[2].transform.position.y > letters[0].transform.position.y + 1.5f);
    }

    [Fact]
    public void BallLightningStrikesAgainAfterAttackTime()
    {
        Begin();
        Run("click Tutorial");
        Run("hold Right 1");
        Run("WDSA Return");
        var elemental = All<EnemyScript>().Single();
        // The enemy is left to walk until x < 2.1 before the wand is aligned and the ball is cast.
        RunUntil(() => elemental.transform.position.x < 2.1f);
        Align(elemental.transform.position.y);
        Run("DASW Return");
        // At 0.45 s no strike has landed yet; the first strike lands within the next second, then
        // one follows each second after.
        Host.Run(0.45f);
        // It resists lightning, so each strike takes 7 of the ball's 15.
        Assert.Equal(100, elemental.health);
        Host.Run(1);
        Assert.Equal(93, elemental.health);
        Host.Run(1);
        Assert.Equal(86, elemental.health);
        Host.Run(1);
        Assert.Empty(All<BallLightningScript>());
    }

    [Fact]
    public void BlinderCoversTheScreenForBlindTime()
    {
        StartGame();
        var blinder = CanvasGameScript.instance.blinder.gameObject;
        Run("ADSW Return");
        Host.Run(0.42f);
        // The blinder appears within 0.42 s and hides again between 3.32 s and 3.52 s, so it shows
        // for about 3 s.
        Assert.True(blinder.activeSelf);
        Host.Run(2.9f);
        Assert.True(blinder.activeSelf);
        Host.Run(0.2f);
        Assert.False(blinder.activeSelf);
    }

    [Fact]
    public void BoulderBreaksTheWall()
    {
        StartGame();
        // With no wait left, the hole sends an enemy on the next frame, and it is the only one.
        EnemyHoleScript.instance.timeToNextEnemy = 0;
        Align(All<EnemyScript>().Single().transform.position.y + 3);
        Run("DAWS Return");
        RunUntil(() => WallManagerScript.instance.wallHealth < 100);
        // The boulder takes 40 of the wall's 100 and is gone by the following frame.
        Assert.Equal(60, WallManagerScript.instance.wallHealth);
        Host.Frame();
        Assert.Empty(All<IndyBoulderScript>());
    }

    [Fact]
    public void BoulderAndElementalsEndAtTheEndOfTheirPaths()
    {
        StartGame();
        EnemyHoleScript.instance.timeToNextEnemy = 0;
        Run("hold Right 40");
        float playerX = PlayerControllerScript.instance.transform.position.x;
        // Forty frames at 0.02 s move the player from -7 to beyond -4.
        Assert.True(playerX > -4);
        Align(All<EnemyScript>().Single().transform.position.y + 3);
        Run("DAWS Return");
        Host.Run(0.42f);
        var boulder = All<IndyBoulderScript>().Single().transform;
        RunUntil(() => All<IndyBoulderScript>().Count == 0);
        // The destroyed boulder's transform still holds its last x, which matches the player's x
        // to three decimals.
        Assert.Equal(playerX, boulder.position.x, 3);

        var air = Spawn(EnemyTypes.AirElemental);
        RunUntil(() => air.transform.position.x <= playerX);
        Host.Frame();
        // One frame after reaching the player's x, the air elemental sits 5/20 = 0.25 times
        // sin(distance) below its start height.
        Assert.Equal(air.startPosition.y - 5f / 20 * Mathf.Sin(air.distance), air.transform.position.y, 4);

        // The earth elemental's offset is the square of its move, short of the wall from here.
        Run("hold Right 100");
        var earth = Spawn(EnemyTypes.EarthElemental);
        // A distance from 1.5 to 3.8 gives an end between 2.25 and 14.44 units left of its start.
        Assert.InRange(earth.distance, 1.5f, 3.8f);
        float end = earth.startPosition.x - earth.distance * earth.distance;
        RunUntil(() => earth.transform.position.x <= end + 0.001f);
        Assert.Equal(end, earth.transform.position.x, 3);
    }

    [Fact]
    public void TheHoleSendsWavesOfChangingTypes()
    {
        StartGame();
        // The wall is made strong enough not to fall during the 108 s that 5400 frames take at
        // 0.02 s.
        WallManagerScript.instance.wallHealth = 100000;
        var seen = new List<(EnemyScript enemy, int frame)>();
        for (int frame = 0; frame < 5400; frame++)
        {
            // Each enemy is recorded once, with the frame on which it was first seen.
            seen.AddRange(All<EnemyScript>().Where(e => seen.All(s => s.enemy != e)).Select(e => (e, frame)));
            Host.Frame();
        }
        Assert.Equal(0, seen[0].frame);
        // Ten enemies come 10 s apart, then the wait shrinks to two thirds.
        Assert.Equal(12, seen.Count);
        Assert.Equal(500, seen[10].frame - seen[9].frame);
        // The first eleven enemies come at frames 0, 500 … 5000, and the twelfth about 333 frames
        // later, which is two thirds of 10 s.
        Assert.Equal(333, seen[11].frame - seen[10].frame, 1f);
        for (int i = 1; i < seen.Count; i++)
        {
            // For i = 5 this compares with seen[2] to seen[4], so each type differs from the up to
            // three types before it.
            Assert.DoesNotContain(seen[i].enemy.type, seen.Skip(Math.Max(0, i - 3)).Take(Math.Min(i, 3)).Select(s => s.enemy.type));
        }
        var walker = All<EnemyScript>().Last();
        float x = walker.transform.position.x;
        Host.Run(1);
        // The newest enemy moves left within a second.
        Assert.True(walker.transform.position.x < x);
    }

    [Fact]
    public void DamageRulesAndDeathFillTheVial()
    {
        StartGame();
        // An air elemental absorbs wind, resists physical and is weak to lightning.
        var air = Spawn(EnemyTypes.AirElemental);
        air.GetDamage(40, SpellType.Lightning);
        // Weakness doubles lightning: 40 takes 80 from 100.
        Assert.Equal(20, air.health);
        air.damage = 5;
        air.GetDamage(20, SpellType.Wind);
        Assert.Equal(30, air.health);
        // Absorbed wind heals half the hit, so 20 gives 10, taking health from 20 to 30, and
        // raises its damage from 5 to 6.
        Assert.Equal(6, air.damage);
        air.damage = 30;
        air.GetDamage(20, SpellType.Wind);
        Assert.Equal(33, air.damage);
        air.GetDamage(20, SpellType.Physical);
        // The second wind hit first healed it to 40. The physical hit is resisted, so 20 takes
        // only 10, leaving 30.
        Assert.Equal(30, air.health);
        air.GetDamage(10, SpellType.Fire);
        Assert.Equal(20, air.health);
        var vial = CanvasGameScript.instance.vials.Single(v => v.requiredTypes.Contains(EnemyTypes.AirElemental));
        air.GetDamage(100, SpellType.Fire);
        Assert.Equal(0, air.health);
        // Health stops at 0, and one kill fills half of the air vial, which the kill list below
        // shows needs two.
        Assert.Equal(0.5f, vial.imageFill.fillAmount);
        Host.Frame();
        // After a frame the dead enemy is destroyed, so the stub's == makes it equal to null.
        Assert.True(air == null);
    }

    [Fact]
    public void FullVialsWinTheGame()
    {
        StartGame();
        var kills = new[] { EnemyTypes.FireElemental, EnemyTypes.FireElemental, EnemyTypes.WaterElemental, EnemyTypes.WaterElemental,
            EnemyTypes.AirElemental, EnemyTypes.AirElemental, EnemyTypes.EarthElemental, EnemyTypes.Simple, EnemyTypes.Simple };
        foreach (var type in kills)
        {
            Assert.Equal("MainScene", Scene());
            Spawn(type).GetDamage(1000, SpellType.Lightning);
            Host.Frame();
        }
        // Nine kills fill the vials: two fire, two water, two air, one earth and two Simple. Only
        // the last kill changes the scene.
        Assert.Equal("WinScene", Scene());
    }

    [Fact]
    public void EnemiesBreakTheWallAndGrandmasMendIt()
    {
        StartGame();
        EnemyHoleScript.instance.timeToNextEnemy = 0;
        var wall = WallManagerScript.instance;
        var first = All<EnemyScript>().Single();
        RunUntil(() => first == null);
        Assert.Equal(100 - first.damage, wall.wallHealth);
        // The enemy is removed when it reaches the wall, which loses that enemy's damage; the
        // slider shows the same value.
        Assert.Equal(100 - first.damage, CanvasGameScript.instance.wallSlider.value);
        var grandmas = new[] { Spawn(EnemyTypes.Grandma), Spawn(EnemyTypes.Grandma) };
        RunUntil(() => grandmas.All(g => g == null));
        // Two grandmas bring the wall back to exactly 100.
        Assert.Equal(100, wall.wallHealth);
        wall.wallHealth = 5;
        var last = Spawn(EnemyTypes.Simple);
        RunUntil(() => last == null);
        // A hit stronger than the 5 left leaves the wall at 0 rather than below it, and the next
        // frame ends the game.
        Assert.Equal(0, wall.wallHealth);
        Host.Frame();
        Assert.Equal("GameOverScene", Scene());
    }

    [Fact]
    public void ThePlayerMovesShrinksAndRefillsMana()
    {
        StartGame();
        var player = PlayerControllerScript.instance.transform;
        Run("hold Right 5");
        // Five frames of 0.02 s are 0.1 s, and 0.5 units in that time is 5 units a second from the
        // start at -7.
        Assert.Equal(-6.5f, player.position.x, 3);
        // At twice the frame rate the same time walks the same way.
        Host.step = 0.01f;
        Run("hold Left 10");
        // Ten frames of 0.01 s are also 0.1 s and walk back to -7, so a hold counts frames and
        // movement scales with the step.
        Assert.Equal(-7f, player.position.x, 3);
        Host.step = 0.02f;
        Run("hold Up 5");
        Assert.True(player.position.y > 0.3f);
        // Moving up also makes the player smaller.
        Assert.True(player.localScale.x < 1 && player.localScale.y < 1);
        Run("hold Down 5");
        Run("hold Left 5");
        var mana = CanvasGameScript.instance.manaSlider;
        Run("WDSA Return");
        Host.Run(1.6f);
        Assert.Equal(91, mana.value);
        Run("hold Left 12");
        Host.Run(2);
        // Mana refills slowly: 90 after the cast, 91 after 1.6 s, and 96 after twelve more frames
        // and 2 s.
        Assert.Equal(96, mana.value);
    }

    [Fact]
    public void PauseShowsTheBestiaryAndTheSpellbook()
    {
        StartGame();
        var enemy = All<EnemyScript>().Single();
        Run("Tab");
        // Tab pauses the game by setting the time scale to 0.
        Assert.Equal(0, Time.timeScale);
        var page = All<ChangePage>().Single();
        Assert.Equal(EnemyHoleScript.instance.enemyPrefabs[0].GetComponent<EnemyScript>().text, page.leftEntry.text);
        // The bestiary opens on the first enemy prefab's text, with Previous disabled.
        Assert.False(page.btnPrevious.interactable);
        var position = enemy.transform.position;
        Run("WDSA Return");
        Host.Run(1);
        Assert.Equal(position.x, enemy.transform.position.x);
        Assert.Equal("", CanvasGameScript.instance.spellText.text);
        // While paused, enemies stay put and a typed spell is neither kept nor cast, so mana stays
        // full.
        Assert.Equal(100, CanvasGameScript.instance.manaSlider.value);
        for (int i = 0; i < 5; i++)
        {
            Run("click Next");
        }
        Assert.Equal(EnemyHoleScript.instance.enemyPrefabs[5].GetComponent<EnemyScript>().text2, page.rightEntry.text);
        // Five Next clicks reach the sixth prefab, each page showing one enemy's text on the left
        // and text2 on the right, and Next is refused there.
        Assert.Equal("Next is hidden or disabled.", Run("click Next"));
        Run("click Previous");
        Assert.True(page.btnNext.interactable);

        Run("click Spellbook");
        var book = All<ChangePageSpellbook>().Single();
        Assert.Empty(All<ChangePage>());
        var spells = SpellManagerScript.instance.spellPrefabs.Select(s => s.GetComponent<SpellScript>().text).ToList();
        // The spellbook shows two spells a page, so page p holds spells[2p] and spells[2p + 1].
        Assert.Equal(spells[1], book.rightEntrySpellbook.text);
        for (int i = 0; i < 4; i++)
        {
            Run("click Next");
        }
        Assert.Equal(spells[8], book.leftEntrySpellbook.text);
        Assert.Equal("", book.rightEntrySpellbook.text);
        Assert.False(book.visualSpellbook2.gameObject.activeSelf);
        // Page 4 shows spells[8] with no right entry, and its right-hand picture and Next button
        // are turned off.
        Assert.False(book.btnNextSpellbook.interactable);
        Run("click Previous");
        Assert.Equal(spells[7], book.rightEntrySpellbook.text);
        Assert.True(book.visualSpellbook2.gameObject.activeSelf);
        Run("click Bestiary");
        // Switching to the bestiary replaces the spellbook.
        Assert.Single(All<ChangePage>());

        Run("Tab");
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(All<ChangePage>());
        Assert.Empty(All<ChangePageSpellbook>());
        Host.Run(0.1f);
        // A second Tab restores the time scale, closes both books and lets the enemy walk again.
        Assert.True(enemy.transform.position.x < position.x);
    }

    [Fact]
    public void TheTutorialGoesThroughItsSixSteps()
    {
        Begin();
        Run("click Tutorial");
        Host.Frame();
        var tutorial = TutorialScript.instance;
        var text = CanvasGameTutorialScript.tutorialInstance.tutorialText;
        Assert.Equal(tutorial.tutorialTexts[0], text.text);
        Run("WDSA Return Space");
        // Casting and Space do not move the first step on; moving right and then left does.
        Assert.Equal(0, tutorial.phase);
        Run("hold Right 1");
        Run("hold Left 12");
        Assert.Equal(1, tutorial.phase);
        Run("hold Right 12");
        Run("WDSA Return");
        // Walking back and casting WDSA reaches step 2.
        Assert.Equal(2, tutorial.phase);
        Assert.Equal(tutorial.tutorialTexts[2], text.text);

        var elemental = All<EnemyScript>().Single();
        Align(elemental.transform.position.y);
        Run("WSDA Return");
        Run("wait 2");
        Run("WSDA Return");
        RunUntil(() => elemental == null);
        // Frames run after the two WSDA casts until the elemental is gone, which reaches step 3
        // and sends a CrackedPotterSpider.
        Assert.Equal(3, tutorial.phase);
        var spider = All<EnemyScript>().Single();
        Assert.Equal(EnemyTypes.CrackedPotterSpider, spider.type);
        Run("wait 20");
        Align(spider.transform.position.y);
        for (int i = 0; i < 4; i++)
        {
            Run("WSDA Return");
            Run("wait 1.5");
        }
        Assert.True(spider == null);
        // Four WSDA casts 1.5 s apart kill the spider and reach step 4.
        Assert.Equal(4, tutorial.phase);
        Align(0.4f);
        Run("hold Left 12");
        // At the wand height of 0.4, walking left reaches the last step.
        Assert.Equal(5, tutorial.phase);
        Assert.Equal(tutorial.tutorialTexts[5], text.text);
        Run("Space");
        // Space on the last step returns to the menu.
        Assert.Equal("MenuScene", Scene());
    }

    [Fact]
    public void EndMenusAndEscape()
    {
        Begin();
        SceneManagerScript.Instance.LoadScene("WinScene");
        Host.Frame();
        Run("click Replay");
        // Replay on the win screen starts the main scene, and Escape leaves it for the menu.
        Assert.Equal("MainScene", Scene());
        Run("Escape");
        Assert.Equal("MenuScene", Scene());
        Host.Frame();
        // Returning to the menu must not leave two scene managers active, since Instance is used
        // again below.
        Assert.Single(All<SceneManagerScript>());
        SceneManagerScript.Instance.LoadScene("GameOverScene");
        Host.Frame();
        Run("click Menu");
        Assert.Equal("MenuScene", Scene());
        SceneManagerScript.Instance.LoadScene("GameOverScene");
        Host.Frame();
        Run("click Quit");
        // Quit on the game-over screen ends the game, as it does on the menu.
        Assert.True(Host.quitCalled);
    }
}
