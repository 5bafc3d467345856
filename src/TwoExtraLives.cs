/*
 * Sets the attached Text once, at Start, to the extra-lives label: Polish when the detected
 * language is "pl", English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoExtraLives : MonoBehaviour {

    Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();

        string language = LanguageDetect.GetLanguage();

        if(language == "pl")
        {
            text.text = "2 ekstra życia";
        }
        else
        {
            text.text = "2 extra lives";
        }
    }
}
