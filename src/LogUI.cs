/*
 * On-screen log that keeps the 20 newest NGUI-coloured lines and rebuilds its label after each
 * addition, newest at the bottom. Show and Hide toggle the log node and record the state that the
 * expand button uses to switch between them.
 */
using UnityEngine;

public class LogUI : BaseUI
{
    public GameObject logUINode;
    public UILabel label;
    int count = 0;
    bool hide = false;
    string[] Contents = new string[20];

    void Add(string content)
    {
        if (count < 20)
        {
            count++;
        }

        // Shifts entries down one slot; once count is 20, the oldest entry in slot 19 is
        // overwritten.
        for (int i = count - 1; i >= 1; i--)
        {
            Contents[i] = Contents[i - 1];
        }

        Contents[0] = content;

        label.text = string.Empty;
        // Walks from oldest to newest, so the latest entry is printed last.
        for (int i = count - 1; i >= 0; i--)
        {
            label.text += Contents[i] + "\n";
        }
    }

    public void AddLog(string content)
    {
        // [rrggbb]...[-] is NGUI colour markup; logs are white, errors red and warnings yellow.
        Add("[ffffff]" + content + "[-]");
    }

    public void AddError(string content)
    {
        Add("[ff0000]" + content + "[-]");
    }

    public void AddWarning(string content)
    {
        Add("[dddd00]" + content + "[-]");
    }

    public override void Show()
    {
        base.Show();
        hide = false;

        NGUITools.SetActive(logUINode, true);
    }

    public override void Hide()
    {
        base.Hide();
        hide = true;

        NGUITools.SetActive(logUINode, false);
    }

    public void ExpendButtonHandler()
    {
        if (hide)
        {
            Show();
        }
        else
        {
            Hide();
        }

    }
}
