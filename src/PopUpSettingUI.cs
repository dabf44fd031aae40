/*
 * Settings popup that toggles sound, music and vibration flags stored in PlayerPrefs, and picks
 * the language and AI level from two dropdown lists. Show copies the stored flags onto paired
 * on/off nodes and colors each button by which node is active. It then builds one
 * LanguageComponentUI row per language, followed by one per AI level, numbered in a single shared
 * index range. The rows call back into OnLanguageChange and OnAILevelChange. Hide plays the
 * scale-out tween, PlayHideOutFinished destroys the popup, and OnDestroy removes the rows that
 * Show created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUpSettingUI : BaseUI
{
    public GameObject SoundOnNode;

    public GameObject SoundOffNode;

    public GameObject MusicOnNode;

    public GameObject MusicOffNode;

    public GameObject VibrateOnNode;

    public GameObject VibrateOffNode;

    public UISprite MusicSpr;
    public UISprite SoundSpr;
    public UISprite VibrateSpr;

    public TweenScale ShowIn;

    public TweenScale HideOut;

    public TweenAlpha MaskTweenAlpha;

    public UILabel CurrentLanguageLabel;
    public UISprite LanguageSelectionBg;
    public GameObject LanguageSelectionObj;
    public Transform LanguageSelectionTrans;

    public UILabel CurrentAILevelLabel;
    public UISprite AILevelBg;
    public GameObject AILevelObj;
    public Transform AILevelTrans;

    public UIScrollView LanguagesScrollView;
    public UIScrollView AILevelScrollView;

    public string[] LanguagesType;

    public int[] AiLevel;

    List<LanguageComponentUI> LanguageComponentsList;

    public override void Show()
    {
        // Sound and music store 0 for on, while vibrate stores 1 for on. A missing key reads as 0,
        // so sound and music start on and vibrate starts off.
        SetButtonState(SoundOnNode, SoundOffNode, PlayerPrefs.GetInt("enableSound") == 0);
        SetButtonState(MusicOnNode, MusicOffNode, PlayerPrefs.GetInt("enableMusic") == 0);
        SetButtonState(VibrateOnNode, VibrateOffNode, PlayerPrefs.GetInt("enableVibrate") == 1);
        // The sprite setters check whether each on node is active, so they must run after
        // SetButtonState.
        SetMusicBtnSpr();
        SetSoundBtnSpr();
        SetVibrateBtnSpr();

        CurrentLanguageLabel.text = PlayerPrefs.GetString("Languages");
        // The stored AILevel is an index into AiLevel, and that entry is a key into the language
        // table.
        CurrentAILevelLabel.text = JsonManager.Instance.languageConfigure[AiLevel[PlayerPrefs.GetInt("AILevel")]];
        
        // Both builders append to this one list. Languages take slots 0 to LanguagesType.Length-1
        // and AI levels follow, so the language builder must run first for the list positions to
        // line up with the component ids.
        LanguageComponentsList = new List<LanguageComponentUI>();
        CreateLanguageComponentUI();
        CreateAILevelComponentUI();

        ShowIn.PlayForward();
        MaskTweenAlpha.PlayForward();
    }

    void CreateLanguageComponentUI()
    {
        for (int i = 0; i < LanguagesType.Length; i++)
        {
            UIManager.Instance.CreateComponentUI("LanguageComponentUI", LanguageSelectionTrans, i);
            LanguageComponentsList.Add(UIManager.Instance.GetComponentUI("LanguageComponentUI", i) as LanguageComponentUI);
            LanguageComponentsList[i].InitLanguageUI(i);
            // Rows are stacked 45 units apart downward, so row 2 sits at y = -90.
            LanguageComponentsList[i].transform.localPosition = new Vector3(0, -i*45, 0);
        }
        LanguagesScrollView.ResetPosition();
        // The list is positioned while visible, then closed until OnPressLanguageHandler toggles
        // it open.
        NGUITools.SetActive(LanguageSelectionObj, false);
    }

    void CreateAILevelComponentUI()
    {
        // Component ids continue after the language rows. With 3 languages and 2 levels, ids 3 and
        // 4 are created and initialized as levels 0 and 1, placed at y 0 and -45 under their own
        // parent.
        for (int i = LanguagesType.Length; i < AiLevel.Length+ LanguagesType.Length; i++)
        {
            UIManager.Instance.CreateComponentUI("LanguageComponentUI", AILevelTrans, i);
            LanguageComponentsList.Add(UIManager.Instance.GetComponentUI("LanguageComponentUI", i) as LanguageComponentUI);
            LanguageComponentsList[i].InitAiLevelUI(i- LanguagesType.Length);
            LanguageComponentsList[i].transform.localPosition = new Vector3(0, -(i- LanguagesType.Length) * 45, 0);
        }
        AILevelScrollView.ResetPosition();
        NGUITools.SetActive(AILevelObj, false);
    }

    public override void Hide()
    {
        // The tween's starting scale is multiplied by UIManager.screenRationToNormal before it
        // plays.
        HideOut.from = HideOut.from * UIManager.screenRationToNormal;
        HideOut.PlayForward();
        MaskTweenAlpha.PlayReverse();
    }



    void SetButtonState(GameObject obj1, GameObject obj2, bool state)
    {
        NGUITools.SetActive(obj1, state);
        NGUITools.SetActive(obj2, !state);
    }

    public static bool MusicOn()
    {
        return PlayerPrefs.GetInt("enableMusic") == 0;
    }

    public static bool SoundOn()
    {
        return PlayerPrefs.GetInt("enableSound") == 0;
    }

    public static bool VibrateOn()
    {
        return PlayerPrefs.GetInt("enableVibrate") == 1;
    }


    /// <summary>
    /// Removes the popup through UIManager; the row cleanup happens in OnDestroy.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpSettingUI");
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopUpSettingUI");

    }

    public void OnPressLanguageHandler()
    {
        NGUITools.SetActive(LanguageSelectionObj,!NGUITools.GetActive(LanguageSelectionObj));
    }

    public void OnPressAILevelHandler()
    {
        NGUITools.SetActive(AILevelObj, !NGUITools.GetActive(AILevelObj));
    }

    void InitData()
    {

    }

    public void OnPressVibrateHandler()
    {
        // Subtracting from 1 flips a stored 0 to 1 and 1 to 0. For vibrate, the result 1 means on.
        int i = 1 - PlayerPrefs.GetInt("enableVibrate");
        PlayerPrefs.SetInt("enableVibrate", i);
        SetButtonState(VibrateOnNode, VibrateOffNode, i == 1);
        SetVibrateBtnSpr();
    }

    public void OnPressSoundHandler()
    {
        // For sound, a flipped value of 0 means on.
        int i = 1 - PlayerPrefs.GetInt("enableSound");
        PlayerPrefs.SetInt("enableSound", i);
        SetButtonState(SoundOnNode, SoundOffNode, i == 0);
        SetSoundBtnSpr();
    }

    public void OnpressMusicHandler()
    {
        int i = 1 - PlayerPrefs.GetInt("enableMusic");
        PlayerPrefs.SetInt("enableMusic", i);
        SetButtonState(MusicOnNode, MusicOffNode, i == 0);
        // Turning music on restarts the background track only in the GameStart scene. Turning it
        // off stops the track in any scene.
        if (i == 0)
        {
            if( SceneManager.GetActiveScene().name.Equals("GameStart"))
            {
                AudioManager.Instance.PlayBGM(0, 0.5f);
            }
        }
        else
        {
            AudioManager.Instance.StopBGM();
        }
        SetMusicBtnSpr();
    }

    public void OnLanguageChange(int index)
    {
        // Choosing the language already stored returns early, so no save or scene reload happens.
        if (PlayerPrefs.GetString("Languages") == LanguagesType[index])
        {
            return;
        }

        CurrentLanguageLabel.text = LanguagesType[index];
        PlayerPrefs.SetString("Languages", LanguagesType[index]);
        // The language is saved and applied to the JSON text tables, then every label in the scene
        // is refreshed before GameStart is reloaded. This relies on FindAllUILabel.instance having
        // been set by an Awake call.
        JsonManager.Instance.ChangeLanguage(LanguagesType[index]);
        FindAllUILabel.instance.FindUILabel();
        NGUITools.SetActive(LanguageSelectionObj, false);
        GameScenesManager.Instance.LoadScene("GameStart", delegate() { });
    }

    public void OnAILevelChange(int index)
    {
        // The stored value is the row's position in AiLevel, not the level value itself; Show uses
        // it the same way to rebuild the label.
        PlayerPrefs.SetInt("AILevel", index);
        CurrentAILevelLabel.text = JsonManager.Instance.languageConfigure[AiLevel[PlayerPrefs.GetInt("AILevel")]];
        NGUITools.SetActive(AILevelObj, false);
    }

    public void OnPressLogOutHandler()
    {
        // Each known channel (0 to 3) is reset to -1, channel 1 also logs out of Facebook and
        // channel 2 out of Google. Any other value leaves the channel unchanged, but the panel
        // reset, hide and disconnect below still run.
        if (PlayerPrefs.GetInt("loginChannel") == 0)
        {
            PlayerPrefs.SetInt("loginChannel", -1);
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 1) //logout Facebook
        {
            PlayerPrefs.SetInt("loginChannel", -1);
            FacebookHandler.Instance.LogOut();
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 2) //logout Google
        {
            GoogleAndAppStroeSDKBinding.LogOut();
            PlayerPrefs.SetInt("loginChannel", -1);
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 3)
        {
            PlayerPrefs.SetInt("loginChannel", -1);
        }

        DataManager.Instance.uiPanelType = UIPanelType.UIType_2D;
        UIManager.Instance.Hide("PopUpSettingUI");
        PlayerIODataBaseServerSessionManager.Instance.Disconnect();
    }

    void OnDestroy()
    {
        // Component ids equal list positions, so ids 0 to Count-1 cover both the language and AI
        // level rows.
        int LanguagesCount = LanguageComponentsList.Count;
        for (int i = 0; i < LanguagesCount; i++)
        {
            UIManager.Instance.DestroyComponentUI("LanguageComponentUI", i);
        }

    }

    void SetMusicBtnSpr()
    {
        // Blue marks an enabled setting and red a disabled one, judged from the on node's
        // activeSelf.
        if (MusicOnNode.activeSelf)
        {
            MusicSpr.spriteName = "280x84_blue";
        }
        else
        {
            MusicSpr.spriteName = "280x84_Red";
        }
    }

    void SetSoundBtnSpr()
    {
        if (SoundOnNode.activeSelf)
        {
            SoundSpr.spriteName = "280x84_blue";
        }
        else
        {
            SoundSpr.spriteName = "280x84_Red";
        }
    }

    public void SetVibrateBtnSpr()
    {
        if (VibrateOnNode.activeSelf)
        {
            VibrateSpr.spriteName = "280x84_blue";
        }
        else
        {
            VibrateSpr.spriteName = "280x84_Red";
        }
    }
}
