/*
 * Builds two small scenes by hand and runs them one 0.02 s frame at a time through Host, printing
 * what a player would see and hear. Main checks the arguments and seeds Random with 1, so the same
 * arguments give the same output. It then runs either Fight, which clicks each quick-time button
 * after a set delay, or Collect, which moves a ball onto tagged items. Each Build method calls
 * Host.LoadLevel first, so each run starts from an empty scene. Both runs stop when
 * UserInterface.Instance leaves Game mode or after MaxFrames frames. They end with PrintScreen,
 * which lists the last frame's GUI drawings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

// Does the host's part that Unity's player does: builds a scene as a scene file would, runs its
// frames and prints what a player sees and hears.
public static class Example
{
    /// <summary>
    /// At one Step per frame, MaxFrames caps a run at 600 s of game time, so a fight or collection
    /// that never ends still stops.
    /// </summary>
    const float Step = 0.02f;
    const int MaxFrames = 30000;

    public static int Main(string[] args)
    {
        float number = -1;
        // && binds tighter than ||, so this is true when there is no second argument, or when that
        // argument parses in the invariant culture to a value of 0 or more; "fight -1" and "fight
        // abc" both give usage.
        bool numberOk = args.Length < 2 || float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= 0;
        if (args.Length > 0 && args.Length < 3 && numberOk)
        {
            // A fixed seed makes every Random.value and Random.Range draw repeat from run to run.
            Random.InitState(1);
            if (args[0] == "fight")
            {
                // number stays -1 when no second argument is given, so the 0.3 s default has to be
                // chosen here.
                Fight(args.Length > 1 ? number : 0.3f);
                return 0;
            }
            // Only whole numbers are accepted: "collect 2.5" falls through to usage with exit code
            // 2, while a missing count leaves -1, which equals its floor and so takes the default
            // of 3.
            if (args[0] == "collect" && number == Math.Floor(number))
            {
                Collect(args.Length > 1 ? (int)number : 3);
                return 0;
            }
        }
        Console.WriteLine("usage: fight [reaction seconds] | collect [count]");
        return 2;
    }

    static AnimationClip Clip(Animation animation, string name, float length)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        animation.AddClip(clip, name);
        return clip;
    }

    /// <summary>
    /// Every call writes this body's clips into the shared master, so after BuildFight the master's
    /// clip fields hold the second fighter's clip objects; both fighters use the same clip names.
    /// </summary>
    static Fighter MakeFighter(string name, int index, HPBarsMaker bars, FightingGameMaster master)
    {
        GameObject body = new GameObject(name);
        Animation animation = body.AddComponent<Animation>();
        master.StartAnimation = Clip(animation, "start", 1);
        master.Attacks = new[] { Clip(animation, "punch", 0.8f), Clip(animation, "kick", 0.8f) };
        master.Backs = new[] { Clip(animation, "punch_back", 0.6f), Clip(animation, "uron_noga_001", 0.6f) };
        master.Death = Clip(animation, "death", 1);
        Fighter fighter = body.AddComponent<Fighter>();
        fighter.HPBars = bars;
        fighter.HPIndex = index;
        fighter.MaxHP = fighter.CurrentHP = 100;
        fighter.BTime = 2;
        return fighter;
    }

    public static FightingGameMaster BuildFight()
    {
        // Clears the host's scene, sounds, vibration count and level clock, so only the objects
        // made below exist.
        Host.LoadLevel(0);
        // The MainCamera tag is what makes this camera the one Camera.main returns.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject f2Camera = new GameObject("F2Camera");
        f2Camera.AddComponent<Camera>();
        GameObject closeUp = new GameObject("F2Camera close-up");
        closeUp.transform.parent = f2Camera.transform;
        // The host sends no messages to inactive objects, so both cameras stay idle until
        // something activates them.
        closeUp.SetActive(false);
        f2Camera.SetActive(false);
        GameObject ui = new GameObject("UI");
        ui.AddComponent<UserInterface>();
        ui.AddComponent<FadeIn>();
        ui.AddComponent<iAD>();
        // UserInterface's Awake runs inside AddComponent and sets UserInterface.Instance, which
        // the run loops read on every frame.
        HPBarsMaker bars = ui.AddComponent<HPBarsMaker>();
        QTEButton button = new GameObject("QTE").AddComponent<QTEButton>();
        button.Button = new Texture2D(1, 1) { name = "button" };
        button.DisplayTime = 2;
        button.DisplayRate = 0.4f;
        button.DisplayRateFaster = 1.2f;
        FightingGameMaster master = new GameObject("Game").AddComponent<FightingGameMaster>();
        master.PlayerFighter = MakeFighter("Player", 0, bars, master);
        master.EnemyFighter = MakeFighter("Enemy", 1, bars, master);
        master.QTEButtonObj = button;
        master.F2Camera = f2Camera;
        master.ContrattackChange = 0.05f;
        master.BasicDamage = 10;
        master.RandomDamage = 5;
        master.ComboDamage = 5;
        master.DisplayTime = 2;
        master.winSound = "win";
        master.looseSound = "lose";
        master.attackSound = "hit";
        return master;
    }

    // The player taps the shown button `reaction` seconds after it appears.
    public static FightingGameMaster Fight(float reaction)
    {
        FightingGameMaster master = BuildFight();
        Fighter player = master.PlayerFighter, enemy = master.EnemyFighter;
        float playerHP = player.CurrentHP, enemyHP = enemy.CurrentHP, shownFor = 0;
        FightMode mode = master.Mode;
        // The loop ends once the interface switches to a Win or Loose screen.
        for (int frame = 0; frame < MaxFrames && UserInterface.Instance.Mode == InterfaceMode.Game; frame++)
        {
            bool wasShown = master.QTEButtonObj.Show;
            // Half a Step of slack absorbs float drift in shownFor: with a reaction of 0.3, the
            // sum of 15 steps of 0.02 may come to just under 0.3, but it still passes the 0.29
            // threshold. The click is answered by the next Host.Frame.
            if (wasShown && shownFor >= reaction - Step / 2)
            {
                ClickButton();
            }
            Host.Frame(Step);
            shownFor += Step;
            // shownFor restarts on the frame that first drew the button, so the delay is counted
            // from when the button appeared.
            if (master.QTEButtonObj.Show && !wasShown)
            {
                shownFor = 0;
                Console.WriteLine("button {0} for {1:F2} s", Spot(GUI.Drawn.Last(d => d.Kind == "Button").Rect), master.QTEButtonObj.DisplayTime);
            }
            if (player.CurrentHP != playerHP || enemy.CurrentHP != enemyHP)
            {
                // A change in enemy HP is credited to the player; if both change in one frame, it
                // is still reported as a player hit.
                Console.WriteLine("{0} hits: player HP {1:F1}, enemy HP {2:F1}", enemy.CurrentHP != enemyHP ? "player" : "enemy", player.CurrentHP, enemy.CurrentHP);
                playerHP = player.CurrentHP;
                enemyHP = enemy.CurrentHP;
            }
            if (master.Mode != mode)
            {
                mode = master.Mode;
                Console.WriteLine("fight mode: " + mode);
            }
            if (UserInterface.Instance.Mode != InterfaceMode.Game)
            {
                Console.WriteLine("screen: " + UserInterface.Instance.Mode);
            }
        }
        PrintScreen();
        return master;
    }

    // Clicks the middle of the button that the last frame drew.
    public static void ClickButton()
    {
        // Enumerable.Last throws if the last frame drew no button.
        Rect button = GUI.Drawn.Last(d => d.Kind == "Button").Rect;
        // This is a GUI coordinate with y counted from the top. The host tests it against buttons
        // only in the next frame's repaint pass, then clears it.
        Host.Click = new Vector2(button.x + button.width / 2, button.y + button.height / 2);
    }

    /// <summary>
    /// Compares the rect's centre with the screen's centre and names whichever axis is off by more.
    /// On a 960×640 screen, a rect centred at (100, 300) gives dx −380 and dy −20, so "left". A tie
    /// goes to top or bottom.
    /// </summary>
    static string Spot(Rect rect)
    {
        float dx = rect.x + rect.width / 2 - Interface.FullScreen.width / 2;
        float dy = rect.y + rect.height / 2 - Interface.FullScreen.height / 2;
        if (Math.Abs(dx) > Math.Abs(dy))
        {
            return dx < 0 ? "left" : "right";
        }
        return dy < 0 ? "top" : "bottom";
    }

    public static Collectioner BuildCollect(int count, List<GameObject> items)
    {
        Host.LoadLevel(0);
        GameObject explosion = new GameObject("Explosion");
        explosion.AddComponent<LifetimeDestroyer>().LifeTime = 0.5f;
        // The inactive template gets no messages; its copies are named "Explosion(Clone)", which
        // is the name Collect looks for.
        explosion.SetActive(false);
        GameObject ui = new GameObject("UI");
        ui.AddComponent<UserInterface>();
        ui.AddComponent<FadeIn>();
        Collectioner ball = new GameObject("Ball").AddComponent<Collectioner>();
        ball.ObjectTag = "Collectable";
        ball.ShowInfo = true;
        ball.Explosion = explosion;
        for (int i = 0; i < count; i++)
        {
            GameObject item = new GameObject("Item " + i) { tag = "Collectable" };
            // Items sit 3 units apart along x, at 3, 6, 9 and so on.
            item.transform.position = new Vector3(3 * (i + 1), 0, 0);
            item.AddComponent<RotatorScript>().Speed = 90;
            items.Add(item);
        }
        return ball;
    }

    // The host's physics rolls the ball onto each item in turn, one every half second.
    public static Collectioner Collect(int count)
    {
        List<GameObject> items = new List<GameObject>();
        Collectioner ball = BuildCollect(count, items);
        string text = null;
        List<GameObject> explosions = new List<GameObject>();
        // Running on while any explosion still exists lets the run print the last explosion's
        // removal after the win screen appears.
        for (int frame = 0; frame < MaxFrames && (UserInterface.Instance.Mode == InterfaceMode.Game || explosions.Count > 0); frame++)
        {
            // Fires on frames 24, 49, 74 and so on, which is every 0.5 s, and uses frame / 25 as
            // the item index until all items are used. The collision is sent before Host.Frame, so
            // its effects show in this frame's output.
            if (frame % 25 == 24 && frame / 25 < items.Count)
            {
                GameObject item = items[frame / 25];
                ball.transform.position = item.transform.position;
                Console.WriteLine("ball reaches {0} at {1}", item.name, item.transform.position);
                Host.Collide(ball.gameObject, item);
            }
            // The mode is captured before the frame so that a change during the frame can be
            // detected.
            InterfaceMode mode = UserInterface.Instance.Mode;
            Host.Frame(Step);
            // Except compares objects by reference, so comparing the lists before and after the
            // frame gives the clones that were made and the ones that were removed.
            List<GameObject> now = Host.Scene.Where(o => o.name == "Explosion(Clone)").ToList();
            foreach (GameObject made in now.Except(explosions))
            {
                Console.WriteLine("explosion made at " + made.transform.position);
            }
            foreach (GameObject removed in explosions.Except(now))
            {
                Console.WriteLine("explosion removed at " + removed.transform.position);
            }
            explosions = now;
            if (UserInterface.Instance.LeftUpText != text)
            {
                text = UserInterface.Instance.LeftUpText;
                Console.WriteLine("top left: " + text);
            }
            if (UserInterface.Instance.Mode != mode)
            {
                Console.WriteLine("screen: " + UserInterface.Instance.Mode);
            }
        }
        PrintScreen();
        return ball;
    }

    static void PrintScreen()
    {
        Console.WriteLine("screen at {0:F2} s:", Time.timeSinceLevelLoad);
        // Host clears GUI.Drawn before each repaint pass, so this shows only the last frame's
        // drawings.
        foreach (Drawing drawing in GUI.Drawn)
        {
            Console.WriteLine("  " + drawing);
        }
    }
}
