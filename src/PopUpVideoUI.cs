/*
 * Lists one video tile per video ID in a scroll view. Tiles are created one at a time in a
 * coroutine when the popup shows and laid out left to right. UIManager holds each tile under an
 * index, which is used both to add and to destroy it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpVideoUI : PopUpMenuBaseUI
{
    public UIScrollView Scrollview;
    public Transform ListTrans;
    private List<VideoComponentUI> VideoList;
    private int StartX;
    void Awake()
    {
        UIName = "PopUpVideoUI";
        StartX = 0;
        VideoList = new List<VideoComponentUI>();
    }

    public override void Show()
    {
        base.Show();
        StartCoroutine("CreateComponentUI");

    }

    IEnumerator CreateComponentUI()
    {
        // Waits a frame at a time until the video ID list exists, so Show can run before the list
        // is loaded.
        while (WebViewManager.Instance.videoConfigure.videoIDList == null)
        {
            yield return null;
        }
        int count = WebViewManager.Instance.videoConfigure.videoIDList.Count;
        for (int i = 0; i < count; i++)
        {
            yield return UIManager.Instance.CreateComponentUI("VideoComponentUI", ListTrans, i);
            VideoList.Add(UIManager.Instance.GetComponentUI("VideoComponentUI", i) as VideoComponentUI);
            VideoList[i].Init(i);
            RestPosition();
            Scrollview.ResetPosition();
        }
    }

    /// <summary>
    /// Places each tile after the previous one's background width plus a 10-unit gap: with StartX 0
    /// and widths of 200, the third tile lands at x = 420.
    /// </summary>
    private void RestPosition()
    {
        int start = StartX;
        for (int i = 0, count = VideoList.Count; i < count; i++)
        {
            VideoList[i].transform.localPosition = new Vector3(start, VideoList[i].transform.localPosition.y);
            start += VideoList[i].BG.width + 10;
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < 10; i++)
        {
            UIManager.Instance.DestroyComponentUI("VideoComponentUI", i);
        }
    }
}
