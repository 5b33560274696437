/*
 * Builds two mirrored HP bars laid out from Interface sizes and draws them on each GUI event, with
 * the "HP" background first and the "HP_line" fill over it. Fighter writes each bar's Value
 * through its index.
 */
using UnityEngine;

public class  HPBarsMaker : ParentInterface {
    public HPBar[] bars;
	// Use this for initialization
	void Start () {
        bars=new HPBar[2];
        bars[0]=new HPBar();
        bars[1]=new HPBar();
        bars[0].Value = 1;
        bars[1].Value = 1;

        bars[0].Left = true;

        // On an 800 by 480 screen with no banner, the button size is 60. Bar 0 spans x 90 to 340
        // and bar 1 spans 460 to 710, leaving 90 at each side.
        bars[0].rect = new Rect(
            Interface.defaultButtonSizeX * 1.5f,
            Interface.defaultButtonSizeY / 4,
            Interface.FullScreen.width / 2 - Interface.defaultButtonSizeX * 2.5f,
            Interface.defaultButtonSizeY*0.75f
            );
        bars[1].rect = new Rect(
            Interface.FullScreen.width / 2 + Interface.defaultButtonSizeX,
            Interface.defaultButtonSizeY / 4,
            Interface.FullScreen.width / 2 - Interface.defaultButtonSizeX * 2.5f,
            Interface.defaultButtonSizeY*0.75f
            );
        bars[0].currentRect = new Rect(bars[0].rect.x, bars[0].rect.y,bars[0].rect.width,bars[0].rect.height);
        bars[1].currentRect = new Rect(bars[1].rect.x, bars[1].rect.y, bars[1].rect.width, bars[1].rect.height);
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI() {
        foreach(var bar in bars)
        {
            // Recalculating before each draw makes a Value change from Fighter show on the next
            // GUI event.
            bar.Calculate();
            GUI.DrawTexture(bar.rect, Interface.GetTexture("HP"));
            GUI.DrawTexture(bar.currentRect, Interface.GetTexture("HP_line"));
        }

    }
}
