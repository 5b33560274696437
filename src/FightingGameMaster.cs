/*
 * Runs a turn-based duel between two Fighters driven by quick-time prompts. After the opening
 * StartAnimation, each prompt's outcome decides who strikes. A player hit raises Combo, which
 * shortens the next prompt and adds damage, while a miss or a counterattack resets it. Mode holds
 * the phase, and Update checks both fighters for death before the phase switch, playing the death
 * clip slowed and then setting UserInterface to Loose or Win. The QTEButton is polled through Show
 * and Result.
 */
using UnityEngine;

public class FightingGameMaster : MonoBehaviour {
    public FightMode Mode;

    public Fighter PlayerFighter;
    public Fighter EnemyFighter;

    public QTEButton QTEButtonObj;
    public AnimationClip StartAnimation;
    public AnimationClip[] Attacks;
    public AnimationClip[] Backs;
    public AnimationClip Death;

    public int CurrentAnim;

    public float ContrattackChange;
    public float Combo;
    public float BasicDamage;
    public float RandomDamage;
    public float ComboDamage;
    public float DisplayTime;
    public GameObject F2Camera;

    /// <summary>
    /// Shared by both death branches, this marks that the death clip has started. The next frame
    /// without it playing then ends the game instead of restarting the clip.
    /// </summary>
    private bool end;

    public string winSound;
    public string looseSound;
    public string attackSound;
    private bool sound_played;
	void Start () {
        Mode = FightMode.Start;
        PlayerFighter.animation.Play(StartAnimation.name);
        EnemyFighter.animation.Play(StartAnimation.name);
    }
	
	// Update is called once per frame
	void Update () {
        if(PlayerFighter.IsDead){
            
            if (!PlayerFighter.animation.IsPlaying(Death.name)){
                if(!end) {
                    // A fivefold BTime deepens the death clip's mid-clip slowdown; see
                    // Fighter.PlayBTimed.
                    PlayerFighter.BTime *= 5;
                    PlayerFighter.StartPlayBTimed(Death.name);
                    end = true;
                    

                }
                else {

                    if (UserInterface.Instance.Mode != InterfaceMode.Loose) {
                        UserInterface.Instance.Mode = InterfaceMode.Loose;
                        SoundPlayer.PlaySound(looseSound);
                    }
                }
            }
            // Returning here skips the phase switch, so no further hits or prompts occur after a
            // death.
            return;
        }

        if(EnemyFighter.IsDead)
        {
            if (!EnemyFighter.animation.IsPlaying(Death.name))
            {
                if (!end)
                {
                    EnemyFighter.BTime *= 5;
                    EnemyFighter.StartPlayBTimed(Death.name);
                    end = true;
                    // Camera.main is read here while the main camera is still active, and is then
                    // turned off in favour of F2Camera and its first child.
                    F2Camera.SetActive(true);
                    Camera.main.gameObject.SetActive(false);
                    F2Camera.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    if (UserInterface.Instance.Mode != InterfaceMode.Win)
                    {
                        UserInterface.Instance.Mode = InterfaceMode.Win;
                        SoundPlayer.PlaySound(winSound);

                    }
                }
            }
            return;
        }

        switch (Mode)
        {
            case FightMode.Start:
                // Either fighter finishing its start clip begins the first prompt, and Combo 1
                // gives it the full DisplayTime.
                if (!PlayerFighter.animation.isPlaying || !EnemyFighter.animation.isPlaying)
                {
                    Combo = 1;
                    StartQTE();
                    Mode = FightMode.WaitQTE;
                }
                break;
            case FightMode.WaitQTE:
                // The QTEButton hides itself on a click or a timeout, so a hidden button means
                // Result is final.
                if (!QTEButtonObj.Show)
                {
                    if (QTEButtonObj.Result)
                    {
                        SoundPlayer.PlaySound("click");
                        Combo++;
                        MakeHit(PlayerFighter, EnemyFighter);
                        Mode = FightMode.PlayerHit;
                    }
                    else
                    {
                        Combo=0;
                        MakeHit(EnemyFighter, PlayerFighter);
                        Mode = FightMode.EnemyHit;
                    }
                }
                break;
            case FightMode.PlayerHit:
                if (!PlayerFighter.animation.isPlaying)
                {
                    // The counterattack chance grows with Combo: ContrattackChange 0.1 with Combo
                    // 3 gives 0.3.
                    if (Random.value>ContrattackChange*Combo)
                    {
                        StartQTE();
                        Mode = FightMode.WaitQTE;
                    }
                    else
                    {
                        Combo=0;
                        MakeHit(EnemyFighter, PlayerFighter);
                        Mode = FightMode.EnemyHit;
                    }
                }
                else {
                    // The attack sound plays once per hit, after a third of the striker's clip;
                    // MakeHit resets the flag.
                    if (PlayerFighter.CurrentAnimTime > 0.33f && !sound_played) {
                        SoundPlayer.PlaySound(attackSound);
                        sound_played = true;
                    }
                }
                break;
            case FightMode.EnemyHit:
                if (!EnemyFighter.animation.isPlaying)
                {
                    Combo=0;
                    StartQTE();
                    Mode = FightMode.WaitQTE;
                }
                else {
                    if (EnemyFighter.CurrentAnimTime > 0.33f && !sound_played) {
                        SoundPlayer.PlaySound(attackSound);
                        sound_played = true;
                    }
                }
                break;
        }
	}

    private string GetRandomAnim()
    {
        int n = Random.Range(0, Attacks.Length);
        CurrentAnim = n;
        return Attacks[n].name;
    }
    private string GetBackAnim(){
        // Backs is indexed by the last attack's index, so it must hold at least as many clips as
        // Attacks.
        return Backs[CurrentAnim].name;
    }
    void PlayAnim(Fighter fighter,string name){
        fighter.StartPlayBTimed(name);
    }
    void PlayDelayedAnim(Fighter fighter,string name,float delay){
        fighter.StartDelayedPlayBTimed(name, delay);
    }

    void MakeHit(Fighter smasher,Fighter enemy) {
        sound_played = false;
        if (smasher == EnemyFighter) {
            Handheld.Vibrate();
        }
        // Example: BasicDamage 10, RandomDamage 5 and ComboDamage 2, with the player at Combo 3,
        // deal 10 to 15 plus 4. Combo is raised before this call, so the player's first hit
        // already adds one ComboDamage.
        float deal = BasicDamage + RandomDamage * Random.value;
        if (smasher == PlayerFighter) {
            deal += (Combo-1) * ComboDamage;
        }
        enemy.CurrentHP -= deal;
        
        string name = GetRandomAnim();
        PlayAnim(smasher, name);

        string backname = GetBackAnim();
        // The target's recoil starts after the striker's clip begins: 0.5 s for clips whose name
        // contains that text, 0.25 s otherwise.
        PlayDelayedAnim(enemy, backname, backname.Contains("uron_noga_001") ? 0.5f : 0.25f);
    }
    void StartQTE() {
        float time = DisplayTime;
        if(Combo != 0){
            // Each combo step shortens the prompt: DisplayTime 3 with Combo 3 gives 1 s, and Combo
            // 0 keeps the full time.
            time = DisplayTime/Combo;
        }
        QTEButtonObj.StartShow(time);
    }
}

public enum FightMode { Start, WaitQTE, PlayerHit, EnemyHit }
