/*
 * Shows one friend row: head icon, name, level and total winnings, plus either an invite button or
 * the challenge, winnings and level widgets. Show must run before InitData so the owning
 * PopupFriendUI is found; without it no icon download starts and Update never swaps the icon.
 * Downloads go into the popup's shared InviteIcons cache keyed by URL. Update copies the texture
 * stored under this row's URL in the popup's FriendIcons cache, so rows share textures through the
 * popup.
 */
using UnityEngine;
using System.Collections;

public class FriendComponentUI : BaseUI
{
    public string id;
    public UISprite BG;
    public UITexture HeadIcon;
    /// <summary>
    /// Shared by every row, and reloaded by each InitData call through LoadDefalutHeadIcon.
    /// </summary>
    public static Texture2D DefaultHeadIcon = null;
    public UILabel LevelLabel;
    public UILabel NameLabel;
    public UILabel TotalWinnins;
    public GameObject ChallengeBtn;
    public GameObject InviteBtn;
    public GameObject TotalWinning;
    public GameObject LevelObj;
    PopupFriendUI FriendUI;
    public string FBid = string.Empty;
    string url = string.Empty;
    public override void Show()
    {
        if (UIManager.Instance.ContainsUI("PopupFriendUI"))
        {
            FriendUI = UIManager.Instance.GetUI("PopupFriendUI") as PopupFriendUI;
        }
    }

    /// <summary>
    /// The head icon first gets whatever DefaultHeadIcon held before this call, and the static is
    /// then reloaded from the url key. A download starts only when the URL is not yet a key in
    /// InviteIcons, so rows sharing a URL fetch it once.
    /// </summary>
    public void InitData(string FBid,string id, string url, string name, int level, long totalWinning)
    {
        HeadIcon.mainTexture = DefaultHeadIcon;
        LoadDefalutHeadIcon(url);
        if (!string.IsNullOrEmpty(url) && FriendUI != null)
        {
            if (!FriendUI.InviteIcons.ContainsKey(url))
            {
                UIManager.Instance.StartCoroutine(LoadIcon(url));
            }
        }
        this.FBid = FBid;
        this.id = id;
        this.url = url;
        LevelLabel.text = level.ToString();
        NameLabel.text = name.ToString();
        TotalWinnins.text = MathHelper.Instance.SetCoinsShow(totalWinning);

        // A row with level 0 and winnings 0 shows only the invite button. Any other row shows
        // challenge, winnings and level, and leaves InviteBtn as it was.
        if (level == 0  && totalWinning == 0)
        {
            NGUITools.SetActive(ChallengeBtn, false);
            NGUITools.SetActive(InviteBtn, true);
            NGUITools.SetActive(TotalWinning, false);
            NGUITools.SetActive(LevelObj, false);
        }
        else
        {
            NGUITools.SetActive(ChallengeBtn, true);
            NGUITools.SetActive(TotalWinning, true);
            NGUITools.SetActive(LevelObj, true);
        }
    }

    /// <summary>
    /// Polls every frame, so the icon appears once the popup's FriendIcons holds an entry for this
    /// URL.
    /// </summary>
    void Update()
    {
        if (FriendUI == null || string.IsNullOrEmpty(url)) return;
        if (FriendUI.FriendIcons.ContainsKey(url))
        {
            HeadIcon.mainTexture = FriendUI.FriendIcons[url];
        }
    }

    /// <summary>
    /// The cache entry is written before the request starts, which makes later ContainsKey checks
    /// skip this URL. On a download error the placeholder stays in the cache.
    /// </summary>
    IEnumerator LoadIcon(string url)
    {
        FriendUI.InviteIcons[url] = DefaultHeadIcon;
        WWW www = new WWW(url);

        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            FriendUI.InviteIcons[url] = www.texture;
        }
    }

    /// <summary>
    /// Only "X", "M1" and "M2" are mapped. Any other key, including a real URL, loads the same path
    /// as "X".
    /// </summary>
    public void LoadDefalutHeadIcon(string roleIconnPath)
    {
        string path = string.Empty;
        switch (roleIconnPath)
        {
            case "X":
                path = "Texture/default";
                break;
            case "M1":
                path = "Texture/Head/头像1";
                break;
            case "M2":
                path = "Texture/Head/头像3";
                break;
            default:
                path = "Texture/default";
                break;
        }
        DefaultHeadIcon = Resources.Load<Texture2D>(path);
    }

    public void OnpressInviteFriend()
    {
        FacebookHandler.Instance.SendInviteMessage(new System.Collections.Generic.List<string>() { this.FBid });
    }
}
