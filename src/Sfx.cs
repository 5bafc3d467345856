/*
 * Sets the attached Text once, at Start, to the sound-effects label: Polish when the detected
 * language is "pl", English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sfx : MonoBehaviour {

    Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();

        string language = LanguageDetect.GetLanguage();

        if(language == "pl")
        {
            text.text = "Efekty dźwiękowe";
        }
        else
        {
            text.text = "Sound effects";
        }
    }
}
