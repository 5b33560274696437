/*
 * Drives one fighter's animation and reports its HP to a shared bar set. A clip can start at once
 * or after a delay counted in Update, and while it plays, BTime reshapes its speed every frame.
 */
using UnityEngine;

public class Fighter : MonoBehaviour {
    public HPBarsMaker HPBars;
    public int HPIndex;
    
    public float CurrentHP;
    public float MaxHP;
    public float BTime;
    
    public float CurrentAnimTime {
        get {
            return animation[anim].normalizedTime;
        }
    }
    /// <summary>
    /// No HP left, exactly 0 too, counts as dead.
    /// </summary>
    public bool IsDead {
        get {
            return CurrentHP <= 0;
        }
    }
    
    private string anim;
    
    private bool delayed;
    public float DelayTime;
    private float timer;
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        UpdateHP();
        if (delayed) {
            if (timer > DelayTime) {
                delayed = false;
                StartPlayBTimed(anim);
            }
            else {
                timer += Time.deltaTime;
            }
        }
        else if(anim!=null){
            PlayBTimed();            
        }
	}
    private void UpdateHP() {        
        // An HPIndex below 0 or past the bar count leaves every bar alone. HP is shown as a
        // fraction, so 25 of 100 gives 0.25.
        if (HPIndex >= 0 && HPBars.bars.Length > HPIndex) {
            HPBars.bars[HPIndex].Value = CurrentHP / MaxHP;
        }
    }
    public void StartPlayBTimed(string anim) {
        this.anim = anim;
        animation[anim].speed = 1;
        animation.Play(anim);
    }
    public void StartDelayedPlayBTimed(string anim,float delay) {
        this.DelayTime = delay;
        this.anim = anim;
        delayed = true;
        timer = 0;
    }
    private void PlayBTimed() {
        float time = animation[anim].normalizedTime;
        // Speed falls from 1 at the clip's start to 1/BTime at its middle and returns to 1 at its
        // end. With BTime 2, normalizedTime 0 gives (1+1)/2 = 1 and 0.5 gives (1+0)/2 = 0.5; BTime
        // 1 keeps the speed at 1.
        float speed = (1 + Mathf.Abs(BTime - 1 - (BTime - 1) * time * 2)) / BTime;
        animation[anim].speed = speed;

    }
}
