/*
 * Applies the chosen interface language to the game's text: Start reads rows from the StringData
 * CSV, records each text's starting font size and applies the index saved under LANGUAGE.
 * LanguageSet maps an index to a CSV column and a size factor, saves the index, highlights its
 * button, swaps the share buttons and rewrites every listed text. Index -1 means nothing is saved
 * yet and goes through FirstLanguageSet, which picks an index from the device language and calls
 * LanguageSet again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Heyzap;

public class LanguageManager : MonoBehaviour
{
    public GameManager _gameManager;
    List<Dictionary<string, object>> data;
    public Image backButton;
    public Image[] languageButton;
    public Text[] languageButtonText;
    public Text[] gameText;
    public int[] textSize;
    public Text[] fontChangeText;
    public int[] fontChangeTextSize;
    public Font[] font;
    public string language;
    Color alphaColor = new Color(1, 1, 1, 0.5f);
    Color falseColor = new Color(0, 0, 0, 0.5f);
    float fontSizeValue;
    public GameObject[] facebookButton, weiboButton;
    // Use this for initialization
    void Start()
    {
        data = CSVReader.Read("StringData");

        // Base sizes are taken once, so each language change scales from the starting size instead
        // of compounding; textSize must be at least as long as gameText.
        for(int i=0;i<gameText.Length;i++)
        {
            textSize[i] = gameText[i].fontSize;
        }

        for (int i = 0; i < fontChangeText.Length; i++)
        {
            fontChangeTextSize[i] = fontChangeText[i].fontSize;
        }

        LanguageSet(ObscuredPrefs.GetInt("LANGUAGE", -1));
    }

    public void LanguageSet(int num)
    {
        if(num == -1)
        {
            FirstLanguageSet();
        }
        else
        {
            // Only 0, 6, 7 and 9 set a column and factor; any other index keeps the previous
            // language and factor but still uses its own button and font entry.
            if (num == 0)
            {
                language = "EN";
                fontSizeValue = 1f;
            }
            else if (num == 6)
            {
                language = "CN_S";
                fontSizeValue = 0.9f;
            }
            else if (num == 7)
            {
                language = "CN_T";
                fontSizeValue = 0.9f;
            }
            else if (num == 9)
            {
                language = "KO";
                fontSizeValue = 0.9f;
            }

            ObscuredPrefs.SetInt("LANGUAGE", num);

            for (int i = 0; i < languageButton.Length; i++)
            {
                languageButton[i].color = falseColor;
                languageButtonText[i].color = alphaColor;
            }


            // num also indexes languageButton, languageButtonText and font, so with Korean (9) in
            // use each needs at least ten entries.
            languageButton[num].color = backButton.color;
            languageButtonText[num].color = Color.white;

            // Only simplified Chinese shows the weibo buttons instead of the facebook ones;
            // weiboButton is indexed alongside facebookButton.
            if (num == 6)
            {
                for (int i = 0; i < facebookButton.Length; i++)
                {
                    facebookButton[i].SetActive(false);
                    weiboButton[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < facebookButton.Length; i++)
                {
                    facebookButton[i].SetActive(true);
                    weiboButton[i].SetActive(false);
                }
            }

            for (int i = 0; i < gameText.Length; i++)
            {
                // CSV row i holds the strings for gameText[i]. Example: base size 40 with factor
                // 0.9 gives (int)36.0 = 36, which also becomes the auto-size cap.
                gameText[i].text = (string)data[i][language];
                gameText[i].font = font[num];
                gameText[i].fontSize = (int)(textSize[i] * fontSizeValue);
                gameText[i].resizeTextMaxSize = gameText[i].fontSize;
            }
            for (int i = 0; i < fontChangeText.Length; i++)
            {
                fontChangeText[i].font = font[num];
                fontChangeText[i].fontSize = (int)(fontChangeTextSize[i] * fontSizeValue);
                fontChangeText[i].resizeTextMaxSize = fontChangeText[i].fontSize;
            }

            _gameManager.ComboTextSet();
        }
        
    }

    public void FirstLanguageSet()
    {
        if (Application.systemLanguage.ToString() == "ChineseSimplified")
        {
            LanguageSet(6);
        }
        else if(Application.systemLanguage.ToString() == "ChineseTraditional")
        {
            LanguageSet(7);
        }
        else if(Application.systemLanguage.ToString() == "Korean")
        {
            LanguageSet(9);
        }
        else
        {
            LanguageSet(0);
        }

        
    }

}
