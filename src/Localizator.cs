/*
 * Gives the device's system language as the game's default language.
 */
using UnityEngine;

public static class Localizator {
    public static SystemLanguage defaultLanguage {
        get { return Application.systemLanguage; }
    }
}
