/*
 * Sets the attached Text once, at Start, to a two-line support label: Polish for "pl", English for
 * any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Support : MonoBehaviour {

    Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();

        string language = LanguageDetect.GetLanguage();

        if (language == "pl")
        {
            text.text = "Wsparcie\n& Usuń reklamy";
        }
        else
        {
            text.text = "Support\nRemove Ads";
        }
    }
}
