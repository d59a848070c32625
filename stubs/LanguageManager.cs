/*
 * Small working replacement for the localization package: the current language's texts are the
 * Key=Value lines of the resource Localization/<lang>, and its pictures the resources
 * Localization/<lang>/<key>. English until another language is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
    private static LanguageManager instance;
    private readonly Dictionary<string, string> texts = new Dictionary<string, string> ();
    public string language;

    public static LanguageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LanguageManager ();
                instance.ChangeLanguage ("en");
            }
            return instance;
        }
    }

    /// <summary>
    /// The language of the LANG environment variable, e.g. "ru" for ru_RU.UTF-8.
    /// </summary>
    public string GetSystemLanguage ()
    {
        string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
        return lang.Split ('_', '.')[0].ToLowerInvariant ();
    }

    public bool IsLanguageSupported (string lang)
    {
        return lang != "" && Resources.Load ("Localization/" + lang) is TextAsset;
    }

    public void ChangeLanguage (string lang)
    {
        texts.Clear ();
        foreach (string line in ((TextAsset)Resources.Load ("Localization/" + lang)).text.Split ('\n'))
        {
            string[] pair = line.Split ('=', 2);
            if (pair.Length == 2)
            {
                texts[pair[0].Trim ()] = pair[1].Trim ();
            }
        }
        language = lang;
    }

    public string GetTextValue (string key)
    {
        string text;
        return texts.TryGetValue (key, out text) ? text : null;
    }

    public Texture2D GetTexture (string key)
    {
        return Resources.Load ("Localization/" + language + "/" + key) as Texture2D;
    }
}
