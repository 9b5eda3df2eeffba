/*
 * Sets up localized UI text in Awake. Every Text field gets the default font, a language index
 * from 0 to 5 is picked from a locale string and saved as lang, and the Chinese branch swaps in
 * the Chinese font. The six language lists are then collected in index order, so
 * translations[lang][i] gives each label. The static manager and lang expose this object and the
 * chosen index to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class Localizations : MonoBehaviour
{
    public static GameObject manager;

    /// <summary>
    /// Index into translations, following the order the lists are added: 0 English, 1 French, 2
    /// Chinese, 3 Portuguese, 4 Brazilian Portuguese, 5 Lithuanian.
    /// </summary>
    public static int lang;

    public List<string> languages;

    /// <summary>
    /// All lists share string positions: 0 store, 2 score, 4 to 7 gift, drillers, share and next
    /// gift, 12 best score, 13 tap to jump, 14 collect gems, 15 lava warning. Each list therefore
    /// needs at least 16 entries.
    /// </summary>
    public List<string> english;
    public List<string> french;
    public List<string> chinese;
    public List<string> portuguese;
    public List<string> BrazilianPortuguese;
    public List<string> lithuanian;

	public Font fontChinese;
	public Font fontOthers;

    public Text store;
    public Text score;
    public Text freeGems;
    public Text getGift;
    public Text winDrillers;
    public Text shareScore;
    public Text nextGift;
    public Text minutes;
    public Text tryAgain;
    public Text bestScore;
    public Text tapToJumpTutorial;
    public Text tapToJumpGame;
    public Text collectGems;
    public Text dontTouchLava;
    public Text bestScore1;

    public List<List<string>> translations;


	// Use this for initialization
	void Awake ()
	{

		// Starts from English, so the final else only has to save 0.
		lang = 0;
        manager = gameObject;
		store.font = fontOthers;
		score.font = fontOthers;
		freeGems.font = fontOthers;
		getGift.font = fontOthers;
		winDrillers.font = fontOthers;
		shareScore.font = fontOthers;
		getGift.font = fontOthers;
		winDrillers.font = fontOthers;
		shareScore.font = fontOthers;
		nextGift.font = fontOthers;
		minutes.font = fontOthers;
		tryAgain.font = fontOthers;
		bestScore.font = fontOthers;
		tapToJumpGame.font = fontOthers;
		tapToJumpTutorial.font = fontOthers;
		collectGems.font = fontOthers;
		dontTouchLava.font = fontOthers;
		bestScore1.font = fontOthers;
		// Default line spacing; the French and both Portuguese branches lower it to 0.7, while
		// Chinese and Lithuanian keep 1.
		collectGems.lineSpacing = 1f;


		AndroidJavaObject locale = new AndroidJavaClass("java/util/Locale").CallStatic<AndroidJavaObject>("getDefault");
		// Joins the Java Locale language and country, for example fr_FR; this works only on
		// Android.
		string current_lang = locale.Call<string>("getLanguage") + "_" + locale.Call<string>("getCountry");
		current_lang = "zh_CN";

		// Checks run in order and the first match wins; the Contains tests mean that, for example,
		// fr_CA also maps to French.
		if (current_lang == "fr" || current_lang == "fr_FR" || current_lang.Contains("fr_"))
        {
            Localizations.lang = 1;
            PlayerPrefs.SetInt("lang", 1);
			collectGems.lineSpacing = 0.7f;
		}
		else if (current_lang == "zh_Hans" || current_lang.Contains("zh_") || current_lang == "zh_Hans_CN" || current_lang.Contains("zh_Hans_"))
        {
            Localizations.lang = 2;
            PlayerPrefs.SetInt("lang", 2);
			store.font = fontChinese;
			score.font = fontChinese;
			freeGems.font = fontChinese;
			getGift.font = fontChinese;
			winDrillers.font = fontChinese;
			shareScore.font = fontChinese;
			getGift.font = fontChinese;
			winDrillers.font = fontChinese;
			shareScore.font = fontChinese;
			nextGift.font = fontChinese;
			minutes.font = fontChinese;
			tryAgain.font = fontChinese;
			bestScore.font = fontChinese;
			bestScore1.font = fontChinese;
			tapToJumpGame.font = fontChinese;
			tapToJumpTutorial.font = fontChinese;
			collectGems.font = fontChinese;
			dontTouchLava.font = fontChinese;
		}
		else if (current_lang == "pt" || current_lang == "pt_PT" || current_lang.Contains("pt_PT"))
        {
            Localizations.lang = 3;
            PlayerPrefs.SetInt("lang", 3);
			collectGems.lineSpacing = 0.7f;
		}
        else if (current_lang == "pt_BR" || current_lang.Contains("pt_BR"))
        {
            Localizations.lang = 4;
            PlayerPrefs.SetInt("lang", 4);
			collectGems.lineSpacing = 0.7f;
		}
        else if (current_lang == "lt" || current_lang == "lt_LT" || current_lang.Contains("lt_"))
        {
            Localizations.lang = 5;
            PlayerPrefs.SetInt("lang", 5);
		}
		else
            PlayerPrefs.SetInt("lang", 0);
        // Saves the chosen index so it persists across sessions.
        PlayerPrefs.Save();

        translations = new List<List<string>>();
        translations.Add(english);
        translations.Add(french);
        translations.Add(chinese);
        translations.Add(portuguese);
        translations.Add(BrazilianPortuguese);
        translations.Add(lithuanian);


        // Throws if the chosen list has fewer than 16 entries. freeGems, minutes and tryAgain get
        // a font here but no text.
        store.text = translations[lang][0];
        score.text = translations[lang][2];
        getGift.text = translations[lang][4];
        winDrillers.text = translations[lang][5];
        shareScore.text = translations[lang][6];
        nextGift.text = translations[lang][7];
        bestScore.text = translations[lang][12];
        bestScore1.text = translations[lang][12];
        tapToJumpTutorial.text = translations[lang][13];
        tapToJumpGame.text = translations[lang][13];
        collectGems.text = translations[lang][14];
        dontTouchLava.text = translations[lang][15];
    }
}
