/*
 * Achievement banner. initMessage refreshes achievements, then fills in the icon, title and VIP
 * reward. It places the VIP icon and value after the reward label, slides the banner in and hides
 * it again three seconds later. Show only switches off the effect object, which PlayEct turns on.
 */
using UnityEngine;
using System.Collections;

public class ReachedHintUI : BaseUI
{
    public UISprite Icon;
    public UISprite VipIcon;
    public UILabel Vipvalue;
    public UILabel Name;
    public UILabel RewardLabel;
    public TweenPosition ShowIn;
    public GameObject Ect;

    override public void Show()
    {
        NGUITools.SetActive(Ect, false);
    }

    override public void Hide()
    {
        ShowIn.PlayReverse();
    }

    public void PlayEct()
    {
        NGUITools.SetActive(Ect, true);
    }

    public void initMessage(string id)
    {
        // The id fledging shows no banner.
        if (id == "fledging")
            return;
        int index = 0;
        DataManager.Instance.Client.Achievements.Refresh(delegate
        {
            AudioManager.Instance.PlaySound(16);
            // When the last character parses as a digit, it is dropped for the sprite name; e.g.
            // win3 gives sprite win, while winx keeps winx.
            string currid = id.Substring(0, id.Length - 1);
            string indexstr = id.Substring(id.Length - 1, 1);
            if (int.TryParse(indexstr, out index))
            {
                Icon.spriteName = currid;
            }
            else
            {
                Icon.spriteName = id;
            }
            Name.text = AchievementManager.Instance.FormatLanguage(DataManager.Instance.Client.Achievements.Get(id).Title);
            Vipvalue.text = AchievementManager.Instance.GetVIPpoints(DataManager.Instance.Client.Achievements.Get(id).Description);

            // The VIP icon goes at the reward label's x plus its width plus 30, and the value at
            // the icon's x plus its width minus 20. E.g. a label at x 0 and width 100 puts the
            // icon at 130; with a 40-wide icon the value sits at 150.
            VipIcon.transform.localPosition = new Vector3(RewardLabel.transform.localPosition.x + RewardLabel.width + 30,
                            VipIcon.transform.localPosition.y,
                            -100);
            Vipvalue.transform.localPosition = new Vector3(VipIcon.transform.localPosition.x + VipIcon.width - 20,
                            Vipvalue.transform.localPosition.y,
                            -100);
            // The three-second hide timer starts at the same time as the slide-in, so the visible
            // time includes the tween.
            StartCoroutine(HideWait(3));
            ShowIn.PlayForward();
        });
        // Depth is set at once, before the refresh callback runs, to 100 above the popup counter
        // so the banner draws over the popups.
        GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;
    }

    IEnumerator HideWait(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }
}
