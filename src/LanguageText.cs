/*
 * Sets its Text from the current dictionary under _key, and a missing key throws.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LanguageText : MonoBehaviour
{
    public string _key;

    public void ChangeText()
    {
        GetComponent<Text>().text = GameManager._instance._UI.languagemanager.dict[_key];
    }
}
