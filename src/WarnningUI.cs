/*
 * Queues warning dialogs in a static heap ordered by Level and shows them one at a time.
 * AddWarnning pushes a warning and creates the UI. Show pops the next warning only when none is on
 * screen. After the hide tween, PlayHideOutFinished either shows the next warning or destroys the
 * UI once the heap is empty. The buttons run the warning's optional callbacks.
 */
using System;
using UnityEngine;

/// <summary>
/// One warning: title, content, a priority Level for the heap and optional confirm and cancel
/// actions.
/// </summary>
public class WarnningStruct
{
    public string Title;
    public string Content;
    public int Level;
    public Action SureCallBack;
    public Action CancelCallBack;
    public WarnningStruct(string title, string content, Action sureCallBack = null, Action cancelCallBack = null, int size = 1, int level = 0)
    {
        Title = title;
        Content = content;
        SureCallBack = sureCallBack;
        CancelCallBack = cancelCallBack;
        Level = level;
    }
}

public class WarnningUI : BaseUI
{

    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskTweenAlpha;
    public UISprite BgSpr;
    public UILabel Title;
    public UILabel Content;
    public Transform ButtonTrans;
    public GameObject TitleBG;
    private WarnningStruct data;
    private Vector3 ContentDefaultPos = Vector3.zero;

    public static SimpleHeap<WarnningStruct> warnningHeap = new SimpleHeap<WarnningStruct>((WarnningStruct w1, WarnningStruct w2) =>
    {
        return w1.Level > w2.Level;
    });

    /// <summary>
    /// Shared across instances; it is set when Show pops a warning, so a second Show cannot pop
    /// another while one is displayed.
    /// </summary>
    private static bool showing = false;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    private void Init(WarnningStruct data)
    {
        this.data = data;
        Title.text = data.Title;
        Content.text = data.Content;

        if (string.IsNullOrEmpty(data.Title))
        {
            NGUITools.SetActive(TitleBG, false);
        }
        else
        {
            NGUITools.SetActive(TitleBG, true);
        }
    }

    public override void Show()
    {
        if (showing || warnningHeap.Empty())
            return;
        showing = true;
        Init(warnningHeap.Pop());
        ShowIn.ResetToBeginning();
        ShowIn.PlayForward();
        MaskTweenAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.ResetToBeginning();
        HideOut.PlayForward();

        MaskTweenAlpha.PlayReverse();
    }

    public void PlayHideOutFinished()
    {
        if (!warnningHeap.Empty())
        {

            showing = false;
            UIManager.Instance.Show("WarnningUI");
        }
        else
        {
            UIManager.Instance.DestroyUI("WarnningUI");
        }
    }


    #region 按钮注册

    public void OnPressCloseHandler()
    {
        if (data.CancelCallBack != null)
            data.CancelCallBack();
        UIManager.Instance.Hide("WarnningUI");
    }

    public void OnPressSureHandler()
    {
        if (data.SureCallBack != null)
            data.SureCallBack();
        if (UIManager.Instance.ContainsUI("PopUpUnlockCues"))
        {
            (UIManager.Instance.GetUI("PopUpUnlockCues") as PopUpUnlockCues).Hide();
        }
    }

    #endregion

    public static void AddWarnning(WarnningStruct warnning)
    {
        warnningHeap.Push(warnning);
        // The flag is cleared when no WarnningUI exists, since destroying the UI in
        // PlayHideOutFinished leaves it set and would block the next Show.
        if (UIManager.Instance.ContainsUI("WarnningUI") == false)
        {
            showing = false;
        }
        UIManager.Instance.CreateUI("WarnningUI");
    }
}
