/*
 * Holds screen-relative layout sizes, shared text styles and UI textures for the GUI code, all set
 * up by Init from the static constructor on first use. Init reads the banner flag and bundle id
 * from text assets and derives button and banner sizes from the shorter screen side. It takes the
 * banner off the bottom of FullScreen, then builds the styles and loads the textures; Reinit
 * repeats the whole sequence. The drawing helpers use these sizes and styles, and the colour
 * setters rebuild the styles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public static class Interface
{
    /// <summary>
    /// Init sets this to true, and nothing here resets it.
    /// </summary>
    public static bool Inited;
    /// <summary>
    /// Keyed by asset name and filled only by LoadResources.
    /// </summary>
    static Dictionary<string, Texture2D> textures;
    public static bool BannerShow=false;
    public static bool UseAccelerometer=false;
    static float _defaultButtonSizeX;
    static float _defaultButtonSizeY;
    static float _bannerSizeX;
    static float _bannerSizeY;
    static Rect _bannerRect=new Rect(0,0,0,0);
    static Rect fullScreen;
    public static string BundleID;
    /// <summary>
    /// The fraction of the screen size by which shadows are offset; see GetShadowRect.
    /// </summary>
    public static float ShadowShift = 0.003f;
    public static GUIStyle defaultStyle;
    public static GUIStyle TextStyle;
    public static GUIStyle ShadowTextStyle;
    static Color fontColor = Color.white;
    static Color shadowColor = Color.black;
    /// <summary>
    /// Font size is the shorter screen side divided by this value: 480 / 12 gives 40.
    /// </summary>
    public static float FontCoeff=12;
    public static string UserFontName=String.Empty;
    public static string KoreanFontName="font";
    public static float defaultButtonSizeX
    {
        get { return _defaultButtonSizeX; }
    }
    public static float defaultButtonSizeY
    {
        get { return _defaultButtonSizeY; }
    }
    public static float bannerSizeX
    {
        get { return _bannerSizeX; }
    }
    public static float bannerSizeY
    {
        get { return _bannerSizeY; }
    }
    public static Rect bannerRect
    {
        get { return _bannerRect; }
    }
    public static Rect FullScreen
    {
        get { return fullScreen; }
    }
    public static Color FontColor
    {
        get { return fontColor; }
        set
        {
            fontColor = value;
            // Styles copy the colour when they are built, so they must be rebuilt for the new
            // value to show.
            InitStyles();
        }
    }
    public static Color ShadowColor
    {
        get { return shadowColor; }
        set {
            shadowColor = value;
            InitStyles();

        }
    }

    static Interface()
    {
        Init();
    }
    static void Init()
    {
        Inited = true;
        BannerShow = GetBannerFromFile();
        SetBundleFromFile();
        float min = Mathf.Min(Screen.width, Screen.height);
        // One eighth of the shorter side is used for both axes, so 480 gives 60 by 60.
        _defaultButtonSizeX = min / 8;
        _defaultButtonSizeY = min / 8;
        if (BannerShow)
        {
            _bannerSizeX = Screen.width;
            // Banner height scales as 50 out of 320: a shorter side of 480 gives 75, and
            // FullScreen loses those 75 at the bottom.
            _bannerSizeY = min * 50 / 320;
            _bannerRect = new Rect(0, Screen.height - _bannerSizeY, _bannerSizeX, _bannerSizeY);
            fullScreen = new Rect(0, 0, Screen.width, Screen.height - _bannerSizeY);
        }
        else
        {

            fullScreen = new Rect(0, 0, Screen.width, Screen.height);
        }
        InitStyles();
        // A new dictionary on each Init lets Reinit load the textures again without duplicate
        // keys.
        textures = new Dictionary<string, Texture2D>();
        LoadResources();

    }
    private static void InitStyles()
    {
        float min = Mathf.Min(Screen.width, Screen.height);
            defaultStyle = new GUIStyle();
            TextStyle = new GUIStyle()
            {
                normal =
                {
                    textColor = Interface.FontColor
                },
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleCenter,
                fontSize = (int)(min / Interface.FontCoeff)
            };
            ShadowTextStyle = new GUIStyle()
            {
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleCenter,
                fontSize = (int)(min / Interface.FontCoeff),
                normal =
                {
                    textColor = Interface.ShadowColor
                }
            };
            // A user font name takes precedence over the Korean default, and a font that fails to
            // load leaves the default font in place.
            if (Interface.UserFontName != String.Empty)
            {
                Font fnt = Resources.Load("Fonts/" + UserFontName) as Font;
                if (fnt != null)
                {
                    TextStyle.font = fnt;
                    ShadowTextStyle.font = fnt;
                    defaultStyle.font = fnt;
                }
            }
            else
            {

                if (Localizator.defaultLanguage == SystemLanguage.Korean)
                {
                    Font fnt = Resources.Load("Fonts/" + KoreanFontName) as Font;
                    if (fnt != null)
                    {
                        TextStyle.font = fnt;
                        ShadowTextStyle.font = fnt;
                        defaultStyle.font = fnt;
                    }
                }
            }



    }
    private static bool GetBannerFromFile()
    {
        try
        {
            TextAsset asset = Resources.Load("banner") as TextAsset;
            // A missing asset, or text other than a boolean, throws, and the catch returns false,
            // which hides the banner.
            return bool.Parse(asset.text);
        }
        catch
        {
            Debug.LogError("Banner file not found");
            return false;
        }
    }
    private static void SetBundleFromFile()
    {
        try
        {
            TextAsset asset = Resources.Load("bundle") as TextAsset;
            BundleID = asset.text;
        }
        catch
        {
            // On failure, BundleID keeps whatever value it had.
            Debug.Log("Can't read bundle id!");
        }
    }

    public static void Reinit()
    {
        Init();
    }

    private static void LoadResources()
    {
        var texturesArray = Resources.LoadAll("Images/Interface/UI");
        // Each asset in the folder is cast to Texture2D, and two assets with the same name make
        // Add throw.
        foreach (Texture2D tex in texturesArray)
        {
            textures.Add(tex.name, tex);
        }
    }

    public static Texture2D[] GetTextures(string firstLetters)
    {
        List<Texture2D> tex = new List<Texture2D>();
        // The result's order follows dictionary enumeration, which is not defined.
        foreach (var key in textures.Keys)
        {
            if (key.StartsWith(firstLetters))
            {
                tex.Add(textures[key]);
            }
        }

        return tex.ToArray();
    }

    public static Texture2D GetTexture(string name)
    {
        // An unknown name throws KeyNotFoundException.
        return textures[name];
    }

    public static bool IsClosable()
    {
        // Only the iPhone player counts as not closable.
        return !(Application.platform == RuntimePlatform.IPhonePlayer);
    }

    public static void LoadControlsSettings()
    {
        // With no saved value, the default of 1 turns the accelerometer on.
        if (PlayerPrefs.GetInt("UseAccelerometer", 1) == 0)
        {
            UseAccelerometer = false;
        }
        else
        {
            UseAccelerometer = true;
        }
    }

    private static Rect GetShadowRect(Rect rect)
    {
        // On an 800 by 480 screen, the shadow moves 2.4 pixels right and 1.44 pixels down.
        return new Rect(rect.x + ShadowShift * Screen.width, rect.y + ShadowShift * Screen.height, rect.width, rect.height);
    }

    public static void ShadowLabel(Rect rect, string text, TextAnchor anchor)
    {
        Rect shadow = GetShadowRect(rect);
        // Copies take the anchor change so that the shared styles stay untouched. The shadow is
        // drawn first so the text lies on top.
        GUIStyle style = new GUIStyle(ShadowTextStyle);
        style.alignment = anchor;
        GUI.Label(shadow, text, style);


        style = new GUIStyle(TextStyle);
        style.alignment = anchor;
        GUI.Label(rect, text, style);
    }

    public static void ShadowLabel(Rect rect, string text)
    {
        GUI.Label(GetShadowRect(rect), text, ShadowTextStyle);
        GUI.Label(rect, text, TextStyle);
    }

    public static void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style)
    {
        GUI.Label(GetShadowRect(rect), text, shadow_style);
        GUI.Label(rect, text, style);
    }

    public static bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth)
    {
        // The left part is one and a half button widths wide and sits just left of centerRect; the
        // right part starts at centerRect's right edge.
        GUI.DrawTexture(new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, defaultButtonSizeX * 1.5f, centerRect.height), leftPart);
        GUI.DrawTexture(new Rect(centerRect.x + centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);
        GUI.DrawTexture(centerRect, centerPart);
        ShadowLabel(centerRect, text);
        // The click area covers the left part, the centre and the right part.
        Rect invisible = new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, centerRect.width + defaultButtonSizeX * 1.5f + rightWidth, centerRect.height);
        return GUI.Button(invisible, String.Empty, defaultStyle);
    }

    public static bool RepeatButton(Rect rect, Texture2D texture)
    {
        // Either the IMGUI button being held or any touch inside rect counts as pressed.
        if (GUI.RepeatButton(rect, texture, defaultStyle))
        {
            return true;
        }
        foreach (Touch touch in Input.touches)
        {
            // Touch y runs from the screen's bottom and GUI y from the top, so the rect is flipped
            // against the screen height.
            if (touch.position.x >= rect.x && touch.position.x <= rect.x + rect.width && touch.position.y >= Screen.height - rect.y - rect.height && touch.position.y <= Screen.height - rect.y)
            {
                return true;
            }
        }
        return false;
    }

    public static bool Button(Rect rect, Texture2D texture, bool onEnd = true)
    {
        return GUI.Button(rect, texture, defaultStyle);
    }
}
