/*
 * Holds the current language's key-to-text dictionary. Each language button replaces it from a
 * JSON file, then has GameManager refresh the labels and UI switch its sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public Dictionary<string, string> dict = new Dictionary<string, string>();

    public void EnglishClick()
    {
        dict = GetTexts("English");
        GameManager._instance.ChangeTexts();
        GetComponent<UI>().SpriteEn();
    }
    public void SimplifiedChineseClick()
    {
        dict = GetTexts("SimplifiedChinese");
        GameManager._instance.ChangeTexts();
        GetComponent<UI>().SpriteCh();
    }
    /// <summary>
    /// Reads one language's key-to-text pairs from StreamingAssets/language.json.
    /// </summary>
    public static Dictionary<string, string> GetTexts(string language)
    {
        // The file is named after the language, so GetTexts("English") reads English.json under
        // the streaming assets path.
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, language + ".json");
        return (Dictionary<string, string>)Date.IOHelper.GetData(path, typeof(Dictionary<string, string>));
    }
}
