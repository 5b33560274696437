/*
 * Drives whole fights and their parts frame by frame through Host, each frame advancing 0.02 s,
 * and checks the outcome through the interface mode, recorded sounds and vibrations, fighter
 * fields and GUI drawings. Play wraps the frame loop: Frames steps a fixed count, Until steps
 * while a condition is false, and Tap clicks the button and then runs a frame. The fight tests
 * build a match through Example, the QTEButton tests show a lone button in level 0, and the
 * Fighter tests switch the master off and drive its fighters by hand. All of these tests share
 * static scene state, so they run one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share the engine's static scene, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(0.02f);
        }
    }

    /// <summary>
    /// The condition is checked before each frame, so one that is already true runs no frame, and
    /// the loop gives up silently after 5000 frames (100 s of game time), leaving the caller's
    /// asserts to report the failure instead of hanging.
    /// </summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 5000 && !done(); i++)
        {
            Host.Frame(0.02f);
        }
    }

    /// <summary>
    /// A click has no effect until a frame runs, so a frame always follows it.
    /// </summary>
    public static void Tap()
    {
        Example.ClickButton();
        Host.Frame(0.02f);
    }
}

public class FightTests
{
    [Fact]
    public void APlayerWhoTapsEveryButtonInTimeWins()
    {
        // A fixed seed makes the fight's random choices repeat from run to run.
        UnityEngine.Random.InitState(1);
        // The same helper is given 5 in the losing test, so 0.1 is the value that leads to a win
        // here.
        FightingGameMaster master = Example.Fight(0.1f);
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
        Assert.Equal("win", Host.Sounds.Last());
        // A win sets the enemy's BTime to 10 and switches to F2Camera with its first child on, and
        // no main camera is left.
        Assert.Equal(10, master.EnemyFighter.BTime);
        Assert.True(master.F2Camera.activeSelf && master.F2Camera.transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(Camera.main);
    }

    [Fact]
    public void APlayerWhoNeverTapsLosesWithoutACameraSwitch()
    {
        FightingGameMaster master = Example.Fight(5);
        Assert.Equal(InterfaceMode.Loose, UserInterface.Instance.Mode);
        Assert.Equal("lose", Host.Sounds.Last());
        Assert.True(Host.Vibrations > 0);
        // A loss sets the player's BTime instead, and the camera is not switched.
        Assert.Equal(10, master.PlayerFighter.BTime);
        Assert.False(master.F2Camera.activeSelf);
        Assert.NotNull(Camera.main);
    }

    [Fact]
    public void ATapHitsWithTheComboAndTheMatchingReactionFollowsAfterItsDelay()
    {
        // Each pass trims Attacks and Backs to one matching pair, so the attack is certain.
        // ContrattackChange is set to the same index, and the asserts at the end show the two
        // outcomes: index 0 halves the button's display time, and index 1 leads to an enemy hit
        // and one vibration.
        foreach (int attack in new[] { 0, 1 })
        {
            FightingGameMaster master = Example.BuildFight();
            master.Attacks = new[] { master.Attacks[attack] };
            master.Backs = new[] { master.Backs[attack] };
            // With random damage at 0, one hit takes exactly 15 HP, so the enemy drops from 100 to
            // 85.
            master.RandomDamage = 0;
            master.ContrattackChange = attack;
            Play.Until(() => master.Mode == FightMode.WaitQTE);
            Assert.Equal(master.DisplayTime, master.QTEButtonObj.DisplayTime);
            Play.Tap();
            // The mode shows PlayerHit only after one more frame following the tap.
            Host.Frame(0.02f);
            Assert.Equal(FightMode.PlayerHit, master.Mode);
            Assert.Equal(85, master.EnemyFighter.CurrentHP);
            string back = master.Backs[0].name;
            // The reaction clip starts 0.5 s after the hit for uron_noga_001 and 0.25 s after it
            // otherwise. For 0.25 s, (int)12.5 is 12, so the first check comes 10 frames later and
            // the second 14 frames later, bracketing the delay.
            float delay = back == "uron_noga_001" ? 0.5f : 0.25f;
            Play.Frames((int)(delay / 0.02f) - 2);
            Assert.False(master.EnemyFighter.animation.IsPlaying(back));
            Play.Frames(4);
            Assert.True(master.EnemyFighter.animation.IsPlaying(back));
            Play.Until(() => master.Mode != FightMode.PlayerHit);
            Assert.Contains("hit", Host.Sounds);
            if (attack == 0)
            {
                Assert.Equal(master.DisplayTime / 2, master.QTEButtonObj.DisplayTime);
            }
            else
            {
                Assert.Equal(FightMode.EnemyHit, master.Mode);
                Assert.Equal(1, Host.Vibrations);
            }
        }
    }

    [Fact]
    public void AFighterBroughtToExactlyNoHPDies()
    {
        FightingGameMaster master = Example.BuildFight();
        master.RandomDamage = 0;
        // 15 HP is exactly one hit with random damage off, so this checks that reaching 0 counts
        // as death.
        master.EnemyFighter.CurrentHP = 15;
        Play.Until(() => master.Mode == FightMode.WaitQTE);
        Play.Tap();
        Play.Until(() => UserInterface.Instance.Mode != InterfaceMode.Game);
        Assert.Equal(0, master.EnemyFighter.CurrentHP);
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
    }
}

public class QTEButtonTests
{
    /// <summary>
    /// Shows the button for 1 s, with a blink interval of 0.1 s and a speed-up factor of 2.
    /// </summary>
    static QTEButton ShownButton()
    {
        Host.LoadLevel(0);
        QTEButton button = new GameObject("QTE").AddComponent<QTEButton>();
        button.Button = new Texture2D(1, 1);
        button.DisplayRate = 0.1f;
        button.DisplayRateFaster = 2;
        Host.Frame(0.02f);
        button.StartShow(1);
        return button;
    }

    [Fact]
    public void ATapSetsResultTrueAndATimeoutFalse()
    {
        QTEButton button = ShownButton();
        Play.Frames(3);
        Play.Tap();
        // A tap sets Result to true and hides the button at once.
        Assert.True(button.Result && !button.Show);
        // 0.1 s is five frames, so the button is still shown after four frames and has timed out
        // after six, with Result false.
        button.StartShow(0.1f);
        Play.Frames(4);
        Assert.True(button.Show);
        Play.Frames(2);
        Assert.False(button.Result || button.Show);
    }

    [Fact]
    public void TheButtonBlinksFasterAtOneOfFourSpots()
    {
        QTEButton button = ShownButton();
        int toggles = 0;
        bool visible = true;
        for (int i = 0; i < 20; i++)
        {
            Host.Frame(0.02f);
            Drawing drawn = GUI.Drawn.Single();
            // In every frame the single drawing is centred either horizontally or vertically on
            // the screen.
            Assert.True(Math.Abs(drawn.Rect.x + drawn.Rect.width / 2 - Interface.FullScreen.width / 2) < 1 || Math.Abs(drawn.Rect.y + drawn.Rect.height / 2 - Interface.FullScreen.height / 2) < 1);
            // Each change between a drawn image and no image counts as one toggle.
            toggles += visible != (drawn.Image != null) ? 1 : 0;
            visible = drawn.Image != null;
        }
        // Intervals of 0.1, 0.05, 0.025 s and shorter: at least six toggles in 0.4 s.
        Assert.True(toggles >= 6);
    }

    [Fact]
    public void StartShowKeepsTheOldTimeForZeroAndForHundredAndAbove()
    {
        QTEButton button = ShownButton();
        // 0 and 100 are both ignored, so the 1 s set by ShownButton stays, while 99 is taken.
        button.StartShow(0);
        button.StartShow(100);
        Assert.Equal(1, button.DisplayTime);
        button.StartShow(99);
        Assert.Equal(99, button.DisplayTime);
    }
}

public class FighterTests
{
    /// <summary>
    /// With the master off, the fighters act only when a test calls them.
    /// </summary>
    static FightingGameMaster IdleFight()
    {
        FightingGameMaster master = Example.BuildFight();
        master.gameObject.SetActive(false);
        return master;
    }

    [Fact]
    public void ABTimedClipPlaysSlowestInItsMiddle()
    {
        Fighter fighter = IdleFight().PlayerFighter;
        fighter.StartPlayBTimed("start");
        Play.Until(() => fighter.CurrentAnimTime > 0.5f);
        // Near the clip's middle its speed is 1/BTime, and near the end it is back to 1, each
        // within 0.05.
        Assert.Equal(1 / fighter.BTime, fighter.animation["start"].speed, 0.05f);
        Play.Until(() => fighter.CurrentAnimTime > 0.98f);
        Assert.Equal(1, fighter.animation["start"].speed, 0.05f);
    }

    [Fact]
    public void TheHPDrivesItsBarUnlessTheIndexIsOutOfRange()
    {
        Fighter fighter = IdleFight().PlayerFighter;
        fighter.CurrentHP = 25;
        Host.Frame(0.02f);
        // The bar value is HP out of 100, so 25 HP gives 0.25.
        Assert.Equal(0.25f, fighter.HPBars.bars[0].Value);
        // Index 2 is outside the bars, so setting 50 HP leaves the bar at 0.25.
        fighter.HPIndex = 2;
        fighter.CurrentHP = 50;
        Host.Frame(0.02f);
        Assert.Equal(0.25f, fighter.HPBars.bars[0].Value);
    }

    [Fact]
    public void TheLeftBarFillsFromTheLeftAndTheRightOneShrinksTowardsTheRight()
    {
        FightingGameMaster master = IdleFight();
        master.PlayerFighter.CurrentHP = 0;
        master.EnemyFighter.CurrentHP = 25;
        Host.Frame(0.02f);
        // Frames use the "HP" texture and fills use "HP_line"; index 0 is the player's bar and
        // index 1 the enemy's.
        Rect[] frames = GUI.Drawn.Where(d => d.Image?.name == "HP").Select(d => d.Rect).ToArray();
        Rect[] fills = GUI.Drawn.Where(d => d.Image?.name == "HP_line").Select(d => d.Rect).ToArray();
        // The player's frame lies wholly left of the enemy's, within the top quarter of the
        // screen.
        Assert.True(frames[0].x + frames[0].width < frames[1].x && frames[0].y < Interface.FullScreen.height / 4);
        Assert.Equal(0, fills[0].width);
        // 25 HP gives a quarter-width fill whose right edge matches the frame's, so this bar
        // shrinks towards the right.
        Assert.Equal(frames[1].width / 4, fills[1].width);
        Assert.Equal(frames[1].x + frames[1].width, fills[1].x + fills[1].width);
    }
}
