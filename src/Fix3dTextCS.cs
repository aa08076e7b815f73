/*
 * Localizes an NGUI label on enable: the configured label id is looked up for the current
 * language, the string is kept in that language's field and shown, then a bitmap font is swapped
 * in for the five European languages. The font size read on enable is the baseline every language
 * restores. isRuntime picks one of two paths in TextFixer, which differ in the size floor and in
 * how unlisted languages are handled. Static helpers reshape text for Arabic rendering.
 */
using ArabicSupport;
using System;
using UnityEngine;

public class Fix3dTextCS : MonoBehaviour
{
    public UIFont EFIGSFont;
    public string Arabic_text;
    public string English_text;
    public string French_text;
    public string Italian_text;
    public string German_text;
    public string Spanish_text;
    public string Hindi_Text;
    public string Tamil_Text;
    public string Telugu_Text;
    private bool tashkeel = true;
    private bool hinduNumbers = true;

    /// <summary>
    /// Font size captured in OnEnable; every branch of TextFixer resets the label to it.
    /// </summary>
    private int Eng_fontsize;
    private int Arabic_fontsize;

    public bool isRuntime;
    public string text;
    internal UILabel label;
    /// <summary>
    /// Lookup key for Globals.GetText; with an empty id OnEnable skips the lookup but still runs
    /// UpdateFont.
    /// </summary>
    public string LabelID;

    // Use this for initialization
    public void OnEnable()
    {
        label = gameObject.GetComponent<UILabel>();
        // Read before TextFixer runs, so enabling again picks up whatever size the label was left
        // with, including a 70 set by the floor.
        Eng_fontsize = label.fontSize;
        if (LabelID != string.Empty)
        {
            TextFixer(LabelID);
        }
        UpdateFont();
    }

    void Awake()
    {
    }

    /// <summary>
    /// Reshapes text only when Arabic is the current language; every other language gets the input
    /// back unchanged.
    /// </summary>
    public static string Arabic(string txt, UILabel _lbl = null)
    {
        if (DataManager.instance.getLanguage() == LanguageSelectionType.Arabic)
        { 
            return ArabicFixer.Fix(txt);
        }
        return txt;
    }

    /// <summary>
    /// Returns its argument as is.
    /// </summary>
    public static string NoLang(string txt)
    {
        return txt;
    }



    /// <summary>
    /// Runs the Arabic shaper with both option flags off, whatever the current language.
    /// </summary>
    public static string hindiglyphchange(string originalText)
    {
        return ArabicFixer.Fix(originalText, false, false);
    }





    public void TextFixer(string LabelID)
    {
        // The trimmed id is local; the LabelID field keeps its original text.
        LabelID = LabelID.Trim();
        // Any exception raised inside is caught and dropped, leaving the label with whatever had
        // already been applied.
        try
        {
            // Non-runtime path: every language, Arabic included through the final else, fetches
            // its text again on each call.
            if (!isRuntime)
            {
                    if (LabelID != string.Empty)
                    {
                        if (DataManager.instance.getLanguage() == LanguageSelectionType.English)
                        {
                            // The fetched string is also kept in this language's field, where the
                            // runtime path reads it too.
                            English_text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = English_text;
                            // A size below 10, such as 0 on an unset label, is replaced with 70 so
                            // the text stays visible.
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }


                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.French)
                        {
                            French_text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = French_text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.Italian)
                        {
                            Italian_text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = Italian_text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.German)
                        {
                            German_text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = German_text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.Spanish)
                        {
                            Spanish_text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = Spanish_text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.Hindi)
                        {
                            Hindi_Text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = Hindi_Text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.Tamil)
                        {
                            Tamil_Text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = Tamil_Text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else if (DataManager.instance.getLanguage() == LanguageSelectionType.Telugu)
                        {
                            Telugu_Text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            label.text = Telugu_Text;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                        else
                        {
                            // Arabic and any unlisted language land here; the text is shown
                            // unshaped and kept in no field.
                            label.text = Globals.GetText(LabelID, true);
                            label.fontSize = Eng_fontsize;
                            if (label.fontSize < 10)
                            {
                                label.fontSize = 70;
                            }
                        }
                    }
                }
            else if (DataManager.instance.getLanguage() != LanguageSelectionType.Arabic)
            {
                // Runtime path: the same fetch, store and show for each listed language, but
                // without the size floor, and a language outside the listed ones other than Arabic
                // leaves the label untouched.
                if (DataManager.instance.getLanguage() == LanguageSelectionType.English)
                {
                    if (isRuntime)
                    {
                        English_text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = English_text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.French)
                {
                    if (isRuntime)
                    {
                        French_text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = French_text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.Italian)
                {
                    if (isRuntime)
                    {
                        Italian_text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = Italian_text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.German)
                {
                    if (isRuntime)
                    {
                        German_text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = German_text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.Spanish)
                {
                    if (isRuntime)
                    {
                        Spanish_text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = Spanish_text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.Hindi)
                {
                    if (isRuntime)
                    {
                        Hindi_Text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = Hindi_Text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.Tamil)
                {
                    if (isRuntime)
                    {
                        Tamil_Text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = Tamil_Text;
                }
                else if (DataManager.instance.getLanguage() == LanguageSelectionType.Telugu)
                {
                    if (isRuntime)
                    {
                        Telugu_Text = Globals.GetText(LabelID, true);
                    }

                    label.fontSize = Eng_fontsize;
                    label.text = Telugu_Text;
                }
            }
            else if(LabelID != string.Empty)
            {
                // Arabic with a non-empty id: the fetched text is kept in Arabic_text and shown
                // without passing through ArabicFixer.
                if (isRuntime)
                {
                    Arabic_text = Globals.GetText(LabelID, true);
                }

                label.text = Arabic_text;
                label.fontSize = Eng_fontsize;
            }
        }
        catch (Exception)
        {

        }


    }



    /// <summary>
    /// Only the five European languages switch to EFIGSFont; the others keep the label's current
    /// font.
    /// </summary>
    private void UpdateFont()
    {
        switch (DataManager.instance.getLanguage())
        {
            case LanguageSelectionType.English:
            case LanguageSelectionType.French:
            case LanguageSelectionType.Italian:
            case LanguageSelectionType.German:
            case LanguageSelectionType.Spanish:

                // An unassigned EFIGSFont leaves the current font in place.
                if (EFIGSFont != null)
                {
                    label.bitmapFont = EFIGSFont;
                }
                break;
        }
    }
}
