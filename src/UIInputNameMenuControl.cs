/*
 * Validates a player name typed into an input field and sends it as a SetUserName request.
 * SetEvent loads a sensitive-word list into a WordFilter and hooks FiledClick to every text
 * change. FiledClick trims the name to a width budget, checks the minimum and the filter, and
 * records the result in m_nameOk, which ButtonOk reads before sending.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInputNameMenuControl : UIPanelControl
{
    public GameObject InputField;
    public GameObject buttonOk;

    public GameObject InputFieldError;
    public GameObject InputFieldText;

    public string errorShotKey;
    public string errorSensitiveKey;

    string playerName;
    bool m_nameOk = false;

    WordFilter wordFilter = new WordFilter();

    /// <summary>
    /// Width bounds used by FiledClick, where a character above code 127 counts two and any other
    /// counts one.
    /// </summary>
    int nameMin = 3;
    int nameMax = 14;

    public override void SetEvent()
    {
        string words = Resources.Load("UI/sensitive_word").ToString();
        wordFilter.SetKeywords(words.Split(new char[] {'\r', '\n'}));
        InputFieldError.SetActive(false);

        var btnOk = UIEventManger.Instance[panelName]["Button_Ok"].GetComponent<UIEventButton>();
        btnOk.onButtonClick += ButtonOk;

        // characterLimit caps the character count at 14, but FiledClick's width rule is tighter
        // for wide characters.
        InputField.GetComponent<InputField>().characterLimit = nameMax;

        InputField.GetComponent<InputField>().onValueChanged.AddListener(FiledClick);
    }

    void ButtonOk(GameObject obj)
    {
        if (m_nameOk)
        {
            UIGamePublicControl.Instance.ConcentOpen();
            OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.SetUserName, new object[] {playerName});
        }
        else
        {
            // FiledClick ignores its argument and reads the field itself, so this re-validates the
            // current text and shows the matching error.
            FiledClick(string.Empty);
        }

    }

    void Update()
    {

    }

    public void FiledClick(string text)
    {
        // Example: seven characters above 127 give width 14, which is allowed; an eighth pushes
        // width to 16, so the name is cut to the first seven characters.
        int width = 0;
        playerName = InputField.GetComponent<InputField>().text;
        for (int i = 0; i < playerName.Length; i++)
        {
            if (playerName[i] > 127)
            {
                width = width + 2;
            }
            else
            {
                width++;
            }

            if (width > nameMax)
            {
                playerName = playerName.Substring(0, i);
                InputField.GetComponent<InputField>().text = playerName;
                break;
            }
        }

        // After a cut width still holds the overflowing total, so a cut name never fails the
        // minimum.
        if (width < nameMin)
        {
            InputFieldError.SetActive(true);
            InputFieldError.GetComponent<LocalizationControl>().SetText(errorShotKey);
            m_nameOk = false;
            return;
        }
        else
        {
            InputFieldError.SetActive(false);
            m_nameOk = true;
        }

        // Reached only after the length check passes, so a short name shows the short-name error
        // even if it also holds a filtered word.
        if (wordFilter.FindFirst(playerName))
        {
            InputFieldError.SetActive(true);
            InputFieldError.GetComponent<LocalizationControl>().SetText(errorSensitiveKey);
            m_nameOk = false;
        }
        else
        {
            InputFieldError.SetActive(false);
            m_nameOk = true;
        }
    }
}
