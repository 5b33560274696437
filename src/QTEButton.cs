/*
 * Shows a blinking prompt button at one of four random screen positions and records whether it was
 * pressed before DisplayTime ran out. StartShow resets the timers and picks the spot. OnGUI then
 * advances time, toggles visibility and closes the prompt on a timeout or a click, leaving the
 * answer in Result with Show cleared.
 */
using System;
using UnityEngine;

public class QTEButton : MonoBehaviour
{
    public Texture2D Button;
    public float DisplayTime;
    public float DisplayRate;
    public float DisplayRateFaster;
    public bool Result;

    private Rect[] positions;
    public bool Show;
    private bool visible;
    private int currentPos;
    private float currentTime;
    private float currentDisplayTime;
    private float currentDisplayRate;
    // Use this for initialization
    void Start()
    {
        // The four spots are top centre, bottom centre, left middle and right middle, each one
        // button in size.
        positions = new Rect[]{
            new Rect(
                Interface.FullScreen.width / 2 - Interface.defaultButtonSizeX / 2,
                Interface.defaultButtonSizeY*1.5f,
                Interface.defaultButtonSizeX,
                Interface.defaultButtonSizeY),
            new Rect(
                Interface.FullScreen.width / 2 - Interface.defaultButtonSizeX / 2,
                Interface.FullScreen.height-Interface.defaultButtonSizeY*2.5f,
                Interface.defaultButtonSizeX,
                Interface.defaultButtonSizeY),
            new Rect(
                Interface.defaultButtonSizeX*2.5f,
                Interface.FullScreen.height / 2 - Interface.defaultButtonSizeY / 2,
                Interface.defaultButtonSizeX,
                Interface.defaultButtonSizeY),
            new Rect(
                Interface.FullScreen.width-Interface.defaultButtonSizeX*3.5f,
                Interface.FullScreen.height / 2 - Interface.defaultButtonSizeY / 2,
                Interface.defaultButtonSizeX,
                Interface.defaultButtonSizeY)
        };
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnGUI()
    {
        if (Show)
        {
            // OnGUI runs for every event of a frame; the frame's time counts once, at the repaint.
            if (Event.current.type == EventType.Repaint)
            {
                currentDisplayTime += Time.deltaTime;
                currentTime += Time.deltaTime;
            }


            if (currentDisplayTime > currentDisplayRate)
            {

                currentDisplayTime = 0;
                // A DisplayRateFaster above 1 speeds up the blinking: DisplayRate 0.4 with a
                // factor of 2 toggles after 0.4 s, then 0.2 s, then 0.1 s.
                currentDisplayRate /= DisplayRateFaster;
                visible = !visible;
            }
            if (currentTime > DisplayTime) {
                Show = false;
                visible = false;
                Result = false;
            }
            // The button stays clickable while the blink hides its texture.
            Texture2D tex = visible ? Button : null;
            if (GUI.Button(positions[currentPos], tex, Interface.defaultStyle))
            {
                Result = true;
                Show = false;
                visible = false;
            }
            
        }
    }
    public void StartShow(float time=0) {
        // Times outside 0 to 100, including the default 0, keep the previous DisplayTime.
        if (time > 0 && time < 100) {
            DisplayTime = time;
        }
        Show = true;
        visible = true;
        // The integer Range excludes its upper bound, so each of the four spots can be picked.
        currentPos = UnityEngine.Random.Range(0, positions.Length);
        currentDisplayTime = 0;
        currentDisplayRate = DisplayRate;
        currentTime = 0;
    }
}
