/*
 * Loads localized strings from a JSON text resource under Languages/ into a dictionary and looks
 * them up by key. The static inst returns the instance found in the scene, or creates one on a new
 * GameObject. Awake keeps the component across scene loads, picks Chinese or English when
 * autoDetect is set, and then loads that language. A lookup returns the key itself when the key is
 * absent, and it turns each literal backslash-n pair into a newline.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class LanguageManager : MonoBehaviour
{

    private static LanguageManager _instance = null;
    public static LanguageManager inst
    {
        get
        {
            if (_instance == null)
            {
                // The found instance is cached; OnDestroy clears the cache so the next access
                // searches again.
                _instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
                if (_instance == null)
                {
                    Debug.LogWarning("LanguageManager is not in this Scene");
                    GameObject container = new GameObject("LanguageManager");
                    _instance = container.AddComponent<LanguageManager>();
                }
            }

            return _instance;
        }
    }

    private string languagePath = "Languages/";
    public SystemLanguage language = SystemLanguage.English;
    public Dictionary<string, string> languageDict = new Dictionary<string, string>();
    public bool autoDetect;

    void Awake()
    {
        DontDestroyOnLoad(this);
        if (autoDetect)
        {
            language = Application.systemLanguage;
            // Both Chinese variants map to SystemLanguage.Chinese, so the resource path becomes
            // Languages/Chinese; every other system language falls back to English.
            if (language != SystemLanguage.Chinese && language != SystemLanguage.ChineseSimplified)
            {
                language = SystemLanguage.English;
            }
            else
            {
                language = SystemLanguage.Chinese;
            }
        }
        LoadLanguage(language);
    }

    public void LoadLanguage(SystemLanguage language)
    {
        string url = languagePath + language.ToString();

        TextAsset ta = Resources.Load(url, typeof(TextAsset)) as TextAsset;
        // If the resource is missing, the dictionary is left untouched, so the strings of the
        // previous language stay in use.
        if (ta == null)
        {
            Debug.LogWarning(language + " not exit! ");
            return;
        }
        languageDict.Clear();
        var jsonValue = Json.Deserialize(ta.text) as Dictionary<string, object>;
        foreach (var key in jsonValue.Keys)
        {
            // Each JSON value is stored as its ToString text.
            languageDict.Add(key, jsonValue[key].ToString());
        }
    }

    public string GetValue(string key)
    {
        if (languageDict.ContainsKey(key))
        {
            return languageDict[key].Replace("\\n", "\n");
        }
        return key;
    }

    public string GetValue(string key, params object[] values)
    {
        if (languageDict.ContainsKey(key))
        {
            string origin = languageDict[key];
            for (int i = 0; i < values.Length; i++)
            {
                // Placeholders are numbered by argument position: for the text "Got {0} of {1}"
                // with the values 5 and 10, the result is "Got 5 of 10".
                origin = origin.Replace("{" + i + "}", values[i].ToString());
            }
            return origin.Replace("\\n", "\n");
        }
        return key;
    }

    void OnDestroy()
    {
        _instance = null;
    }

}
