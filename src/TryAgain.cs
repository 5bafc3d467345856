/*
 * Sets the attached Text once, at Start, to the retry prompt: Polish when the detected language is
 * "pl", English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryAgain : MonoBehaviour {

    Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();

        string language = LanguageDetect.GetLanguage();

        if (language == "pl")
        {
            text.text = "Spróbuj jeszcze raz!";
        }
        else
        {
            text.text = "Try again!";
        }
    }
}
