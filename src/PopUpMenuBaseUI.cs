/*
 * Slides pop-up menus in from below and keeps their panel depths stacked across menus through
 * shared static state. OpenedMenuStack holds menu names, CountPanels how many panels each pushed,
 * and Counts the running depth total. Show pushes a menu and reassigns its panel depths.
 * OnPressBackHandler plays the hide tween, PlayHideOutFinished destroys the UI by name, and
 * OnDestroy pops entries and returns their panel counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpMenuBaseUI : BaseUI {

    public static Stack<string> OpenedMenuStack = new Stack<string>();

    public static Stack<int> CountPanels = new Stack<int>();

    public TweenPosition ShowIn;

    public TweenPosition HideOut;

    protected string UIName = "PopUpMenuBaseUI";

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static int Counts = 0;

    public override void Show()
    {
        LogHelper.Instance.Log("show");

        // The menu starts one logical screen height below its resting place and leaves to the same
        // spot, each tween taking 0.3 seconds.
        ShowIn.from = new Vector3(0, -UIManager.Instance.logicHeight);
        HideOut.to = new Vector3(0, -UIManager.Instance.logicHeight);
        ShowIn.duration = 0.3f;
        HideOut.duration = 0.3f;

        this.transform.localPosition = ShowIn.from;
        ShowIn.ResetToBeginning();
        ShowIn.PlayForward();

        // Showing the menu that is already on top pushes nothing and keeps its depths.
        if (OpenedMenuStack.Count == 0 || OpenedMenuStack.Peek() != UIName)
        {
            OpenedMenuStack.Push(UIName);
            UIPanel[] panels = this.GetComponentsInChildren<UIPanel>();
            UIPanel temp;

            // The inner loop moves the lowest remaining depth into slot i, so panels keep their
            // relative order while getting new depths. Example: Counts 0 and depths 5, 2, 9 become
            // 12, 13, 14, and Counts ends at 3.
            for (int i = 0; i < panels.Length; i++)
            {
                for (int j = i + 1; j < panels.Length; j++)
                {
                    if (panels[i].depth > panels[j].depth)
                    {
                        temp = panels[i];
                        panels[i] = panels[j];
                        panels[j] = temp;
                    }
                }
                Counts++;
                panels[i].depth = Counts + 11;

            }
            CountPanels.Push(panels.Length);
        }

        NGUITools.SetActive(this.gameObject, true);
    }
    public override void Hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void PlayHideOutFinished()
    {
        LogHelper.Instance.Log("hideoutfinish");

        UIManager.Instance.DestroyUI(UIName);

    }

    public void OnPressBackHandler()
    {
        HideOut.PlayForward();
    }

    public void OnDestroy()
    {
        LogHelper.Instance.Log("OnDestroy:"+UIName);
        // Pops the top entry whatever name it holds. It then drops further entries whose UI
        // UIManager no longer contains, taking each one's panel count off Counts.
        if (OpenedMenuStack.Count != 0)
        {            
            OpenedMenuStack.Pop();
            Counts -= CountPanels.Pop();
        }
        else
        {
            return;
        }
        if (OpenedMenuStack.Count == 0)
        {
            return;
        }
        string name = OpenedMenuStack.Peek();

        while (!UIManager.Instance.ContainsUI(name))
        {
            OpenedMenuStack.Pop();
            Counts -= CountPanels.Pop();
            if (OpenedMenuStack.Count == 0)
            {
                break;
            }
            name = OpenedMenuStack.Peek();
        }
    }
}
