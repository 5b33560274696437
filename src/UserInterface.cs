/*
 * Screen overlay. Awake makes the newest instance UserInterface.Instance; each OnGUI draws
 * LeftUpText at the top left and, outside Game mode, the mode's name across the whole screen.
 */
using UnityEngine;

public class UserInterface : ParentInterface {
    public static UserInterface Instance;
    public string LeftUpText;
    public InterfaceMode Mode;

    void Awake () {
        Instance = this;
    }

    void OnGUI () {
        Interface.ShadowLabel(new Rect(0, 0, Interface.FullScreen.width / 2, Interface.defaultButtonSizeY), LeftUpText, TextAnchor.UpperLeft);
        if (Mode != InterfaceMode.Game) {
            Interface.ShadowLabel(Interface.FullScreen, Mode.ToString());
        }
    }
}
public enum InterfaceMode { Game, Win, Loose }
