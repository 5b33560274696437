/*
 * Checks the static Interface layer: the layout taken from Screen and from a banner flag in the
 * resource folder, text styles built from colours, a user font name and the system language,
 * texture lookup, shadowed labels, button hit-testing against clicks, holds and touches, and
 * control settings kept in PlayerPrefs. Reinit recomputes this static state, so each test that
 * changes Screen, fonts, colours or the resource folder sets them back before it ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceTests
{
    /// <summary>
    /// The square's centre is (130, 330), with y counted from the top of the screen.
    /// </summary>
    static readonly Rect Square = new Rect(100, 300, 60, 60);

    [Fact]
    public void TheLayoutComesFromTheScreenAndTheBannerIsCutOffFullScreen()
    {
        Screen.width = 800;
        Screen.height = 480;
        Interface.Reinit();
        // An 800×480 screen gives a default button width of 60.
        Assert.Equal(60, Interface.defaultButtonSizeX);
        Assert.Equal(new Rect(0, 0, 800, 480), Interface.FullScreen);
        Assert.Equal("com.company.qtefight", Interface.BundleID);

        string shipped = Resources.Folder;
        // A fresh folder holding banner.txt set to "True" turns the banner on at Reinit. The
        // folder is put back right after Reinit, because the layout has already been computed by
        // then.
        Resources.Folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Resources.Folder, "Images/Interface/UI"));
        File.WriteAllText(Path.Combine(Resources.Folder, "banner.txt"), "True");
        Interface.Reinit();
        Resources.Folder = shipped;
        // The banner takes the bottom 75 of the 480 pixels, leaving 405 for the game.
        Assert.Equal(new Rect(0, 0, 800, 405), Interface.FullScreen);
        Assert.Equal(new Rect(0, 405, 800, 75), Interface.bannerRect);
        // A touch on the middle of the drawn button, counted from the screen's bottom edge.
        Input.touches = new[] { new Touch { position = new Vector2(130, 480 - 330) } };
        Assert.True(Interface.RepeatButton(Square, null));
        Input.touches = new Touch[0];

        // Restores the 960×640 screen that the other tests expect.
        Screen.width = 960;
        Screen.height = 640;
        Interface.Reinit();
    }

    [Fact]
    public void TextStylesTakeTheColoursAndAUserFontElseTheKoreanFontOnAKoreanSystem()
    {
        Interface.FontColor = new Color(1, 0, 0, 1);
        Interface.ShadowColor = new Color(0, 0, 1, 1);
        Assert.Equal(1, Interface.TextStyle.normal.textColor.r);
        Assert.Equal(1, Interface.ShadowTextStyle.normal.textColor.b);
        // With no user font on an English system, no font is set.
        Assert.Null(Interface.TextStyle.font);
        Application.systemLanguage = SystemLanguage.Korean;
        Interface.Reinit();
        Assert.Equal("font", Interface.TextStyle.font.name);
        // A user font name, even one with no matching font, replaces the Korean font.
        Interface.UserFontName = "none";
        Interface.Reinit();
        Assert.Null(Interface.ShadowTextStyle.font);
        Application.systemLanguage = SystemLanguage.English;
        Interface.UserFontName = "font";
        Interface.Reinit();
        Assert.Equal("font", Interface.defaultStyle.font.name);
        Interface.UserFontName = "";
        Interface.FontColor = Color.white;
        Interface.ShadowColor = Color.black;
    }

    [Fact]
    public void TexturesAreFoundByNameOrPrefixAndAnUnknownNameThrows()
    {
        Assert.Equal("HP_line", Interface.GetTexture("HP_line").name);
        // The prefix "HP" matches both textures.
        Assert.Equal(new[] { "HP", "HP_line" }, Interface.GetTextures("HP").Select(t => t.name).OrderBy(n => n));
        Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("none"));
    }

    [Fact]
    public void LabelsAreShadowedAndButtonsAnswerTheirWholeDrawnArea()
    {
        GUI.Drawn.Clear();
        GUIStyle style = new GUIStyle(), shadow = new GUIStyle();
        Interface.ShadowLabel(Square, "a");
        Interface.ShadowLabel(Square, "b", TextAnchor.UpperLeft);
        Interface.ShadowLabel(Square, "c", style, shadow);
        Drawing[] labels = GUI.Drawn.ToArray();
        // Each label draws its shadow first, shifted right by ShadowShift times the screen width,
        // and then the text at the rect itself, so the three labels make six drawings.
        Assert.Equal(Square.x + Interface.ShadowShift * Screen.width, labels[0].Rect.x);
        Assert.Equal(Square, labels[1].Rect);
        Assert.Same(Interface.ShadowTextStyle, labels[0].Style);
        // The requested alignment reaches the drawn style while TextStyle keeps MiddleCenter, so
        // the label must align a copy.
        Assert.Equal(TextAnchor.UpperLeft, labels[3].Style.alignment);
        Assert.Equal(TextAnchor.MiddleCenter, Interface.TextStyle.alignment);
        // Styles passed in are used as they are, the shadow style first.
        Assert.Same(shadow, labels[4].Style);
        Assert.Same(style, labels[5].Style);

        // The click at x 310 lies outside Square, which ends at 160, yet the parted button drawn
        // with 180 answers it, while a plain Button on Square does not.
        Host.Click = new Vector2(Square.x + Square.width + 150, 330);
        Assert.True(Interface.DrawPartedButton(Square, null, null, null, "go", 180));
        Assert.False(Interface.Button(Square, null));
        Host.Click = new Vector2(130, 330);
        Assert.True(Interface.Button(Square, null));
        Host.Click = null;
        // With no click and no hold, RepeatButton is false; a hold alone makes it true.
        Assert.False(Interface.RepeatButton(Square, null));
        Host.Hold = new Vector2(130, 330);
        Assert.True(Interface.RepeatButton(Square, null));
        Host.Hold = null;
    }

    [Fact]
    public void TheAccelerometerIsOnUnlessZeroIsSavedAndIPhoneIsNotClosable()
    {
        // With no saved value the accelerometer is on; a saved 0 turns it off.
        Interface.LoadControlsSettings();
        Assert.True(Interface.UseAccelerometer);
        PlayerPrefs.SetInt("UseAccelerometer", 0);
        Interface.LoadControlsSettings();
        Assert.False(Interface.UseAccelerometer);
        Assert.True(Interface.IsClosable());
        // An iPhone build is not closable; the platform is set back to Android afterwards.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.False(Interface.IsClosable());
        Application.platform = RuntimePlatform.Android;
    }
}
