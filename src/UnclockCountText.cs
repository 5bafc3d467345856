using UnityEngine;
using UnityEngine.UI;

public class UnclockCountText : MonoBehaviour {

    public int levelNo;

    private Text text;
    private int required;

    void Awake()
    {
        text = GetComponentInChildren<Text>();
    }

    // Use this for initialization
    void Start()
    {
        //sprawdza czy jest ostawiony numer poziomu trudność, gdyby nie w konsoli byłby błąd
        if (levelNo == 0)
        {
            levelNo = 1;
        }

        //wybiera którą metodę sprawdzić w zależności od trudności
        switch (levelNo)
        {
            case 1:
                required = 0;
                break;
            case 2:
                required = GameManager.shipsToUnlockMedium - PlayerPrefsManager.GetLanded();
                break;
            case 3:
                required = GameManager.shipsToUnlockHard - PlayerPrefsManager.GetLanded();
                break;
        }
	
        // Hidden once unlocked; otherwise shows boats left, e.g. 50 needed minus 20 landed shows
        // 30.
        if (required <= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            text.text = required.ToString();
        }
    }
}
