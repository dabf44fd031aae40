/*
 * One video tile: Init fetches the video's info by index, titles the tile with its number and view
 * count, then downloads its thumbnail. Pressing the tile opens that video.
 */
using UnityEngine;
using System.Collections;

public class VideoComponentUI : BaseUI
{
    private int index;
    public UITexture Icon;
    public UILabel Title;
    public UISprite BG;
    public void Init(int index)
    {
        this.index = index;
        StartCoroutine(WebViewManager.Instance.LoadVideoInfo(index, (obj) => 
        {
            // Info without an image URL leaves the title and icon unset.
            if (obj.imageUrl == null)
            {
                return;
            }
            
            // The index is shown one-based, so index 0 displays as 1.
            Title.text = string.Format(JsonManager.Instance.languageConfigure[390], index + 1, obj.viewCount);
            
            StartCoroutine(LoadAsset(obj.imageUrl));
        }));
    }

    public void OnPressOpenVideoHandler()
    {
        WebViewManager.Instance.ShowView(index);
    }

    IEnumerator LoadAsset(string path)
    {
        Debug.Log(path);
        WWW www = new WWW(path);
        yield return www;

        Icon.mainTexture = www.texture;
    }
}
