/*
 * One row in the settings popup's dropdown lists, used either as a language entry or as an AI
 * level entry. Each Init method stores the row's index, looks up the open PopUpSettingUI, fills
 * the matching label and enables only the matching button. The press handlers send that stored
 * index back to the popup.
 */
using UnityEngine;

public class LanguageComponentUI : BaseUI
{
    public GameObject Btn1;
    public GameObject Btn2;

    public UILabel LanguageLabel;
    public UILabel AILevelLabel;

    private int index;

    private PopUpSettingUI settingUI;

    public override void Show()
    {
    }

    public void OnPressLanguageHander()
    {
        settingUI.OnLanguageChange(index);
    }

    public void OnPressAILevelHander()
    {
        settingUI.OnAILevelChange(index);
    }

    public void InitLanguageUI(int index)
    {
        this.index = index;
        settingUI = UIManager.Instance.GetUI("PopUpSettingUI") as PopUpSettingUI;
        LanguageLabel.text = settingUI.LanguagesType[index];
        NGUITools.SetActive(Btn1, true);
        NGUITools.SetActive(Btn2, false);
    }

    public void InitAiLevelUI(int index)
    {
        this.index = index;
        settingUI = UIManager.Instance.GetUI("PopUpSettingUI") as PopUpSettingUI;
        // AiLevel holds keys into the language table, so this label shows the localized name of
        // the level at that position.
        AILevelLabel.text = JsonManager.Instance.languageConfigure[settingUI.AiLevel[index]];
        NGUITools.SetActive(Btn1, false);
        NGUITools.SetActive(Btn2, true);
    }
}
