/*
 * Shows up to two cues unlocked at a given level, each with its stats and a coin or diamond price,
 * in a popup that slides in and out. Show hides every cue slot first. GetCuesData then fills slots
 * from the cue and stage lists found for the level, activates them and arranges the two background
 * nodes. The static IsShowUI flag marks when the popup is up, from Show until PlayHideOutFinished.
 * Each UnlockCuesItem reads the cue ID and price written here when the player buys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PopUpUnlockCues : BaseUI
{
    /// <summary>
    /// Static, so one value is shared by every instance.
    /// </summary>
    public static bool IsShowUI = false;
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    /// <summary>
    /// Slots are filled in order by GetCuesData; only the first two are used, and the two-cue
    /// branches index them by cue position.
    /// </summary>
    public UnlockCuesItem[] CuesTrans;
    /// <summary>
    /// Backgrounds behind the slots; with one cue, the first moves to the midpoint of both and the
    /// second is hidden.
    /// </summary>
    public UISprite[] NodeBG;

    public override void Show()
    {
        IsShowUI = true;
        if (CuesTrans.Length > 0)
        {
            // Slots stay hidden until GetCuesData activates the ones it fills, so a level with no
            // cues, or more than two, shows none.
            for (int i = 0; i < CuesTrans.Length; i++)
            {
                CuesTrans[i].gameObject.SetActive(false);
            }
        }
        ShowIn.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
    }

    /// <summary>
    /// The close button only plays the hide tween; IsShowUI stays true until PlayHideOutFinished
    /// runs.
    /// </summary>
    public void OnPressCloseHandler() 
    {
        HideOut.PlayForward();
    }

    public void PlayHideOutFinished()
    {
        IsShowUI = false;
        HideOut.PlayForward();
        StartCoroutine(wait());
        UIManager.Instance.DestroyUI("PopUpUnlockCues");
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Branches on how many cues match the level (one or two) and whether any stage matches it. The
    /// stage result only picks which branch runs: the two one-cue branches set the same values, and
    /// so do the two two-cue branches.
    /// </summary>
    public void GetCuesData(int level)
    {

        List<CueConfigure> cues = MathHelper.Instance.findCuesWithLevel(level);
        List<SingleRoomUIInfoConfigure> stages = MathHelper.Instance.FindStageWithLevel(level);
        if (stages.Count > 0 && cues.Count <= 0)
        { }
        else if (stages.Count > 0 && cues.Count == 1)
        {
            CuesTrans[0].CuesIcon.mainTexture = ResourceCuesAsset(cues[0].ID);
            // The cue's language entry is used as a format string, with language entry 46 passed
            // as its argument.
            CuesTrans[0].Label.text = string.Format(JsonManager.Instance.languageConfigure[cues[0].Name], JsonManager.Instance.languageConfigure[46]);
            // Centres the single cue vertically between the two background nodes, so nodes at y =
            // 100 and y = -100 put it at y = 0; z comes from the first node.
            CuesTrans[0].transform.localPosition = new Vector3(CuesTrans[0].transform.localPosition.x, 0.5f* NodeBG[0].transform.localPosition.y + 0.5f * NodeBG[1].transform.localPosition.y, NodeBG[0].transform.localPosition.z);

            CuesTrans[0].gameObject.SetActive(true);
            CuesTrans[0].ForceLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Force);
            CuesTrans[0].AimLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Aim);
            CuesTrans[0].SpinLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Spin);
            CuesTrans[0].TimeLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Time);
            CuesTrans[0].TraceLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Trace);
            CuesTrans[0].CuesID = cues[0].ID;
            // A cue with no coin cost is priced in diamonds from CostCash, otherwise in gold;
            // UnlockCuesItem checks Coins first to pick the currency.
            if (cues[0].CostCoins == 0)
            {
                CuesTrans[0].Icon.spriteName = "Diamond";
                CuesTrans[0].Cash = (int)cues[0].CostCash;
                
                CuesTrans[0].PriceLabel.text = cues[0].CostCash.ToString();
            }
            else
            {
                CuesTrans[0].PriceLabel.text = cues[0].CostCoins.ToString();
                CuesTrans[0].Icon.spriteName = "Gold";
                CuesTrans[0].Coins = (int)cues[0].CostCoins;
            }
            NodeBG[0].gameObject.SetActive(true);
            // The first background moves to the same midpoint as the cue slot, and the second is
            // hidden so only one frame shows.
            NodeBG[0].transform.localPosition = new Vector3(NodeBG[0].transform.localPosition.x, 0.5f * NodeBG[0].transform.localPosition.y + 0.5f * NodeBG[1].transform.localPosition.y, NodeBG[0].transform.localPosition.z);
            NodeBG[1].gameObject.SetActive(false);
        }
        else if (stages.Count > 0 && cues.Count == 2)
        {
            // Cue i goes to slot i, so CuesTrans needs at least two entries; slot and background
            // positions are not changed in this branch.
            for (int i = 0; i < cues.Count; i++)
            {
                CuesTrans[i].CuesIcon.mainTexture = ResourceCuesAsset(cues[i].ID);
                CuesTrans[i].Label.text = string.Format(JsonManager.Instance.languageConfigure[cues[i].Name], JsonManager.Instance.languageConfigure[46]);
                CuesTrans[i].ForceLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Force);
                CuesTrans[i].AimLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Aim);
                CuesTrans[i].SpinLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Spin);
                CuesTrans[i].TimeLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Time);
                CuesTrans[i].TraceLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Trace);
                CuesTrans[i].CuesID = cues[i].ID;
                
                if (cues[i].CostCoins == 0)
                {
                    CuesTrans[i].PriceLabel.text = cues[i].CostCash.ToString();
                    CuesTrans[i].Icon.spriteName = "Diamond";
                    CuesTrans[i].Cash = (int)cues[i].CostCash;
                }
                else
                {
                    CuesTrans[i].PriceLabel.text = cues[i].CostCoins.ToString();
                    CuesTrans[i].Icon.spriteName = "Gold";
                    CuesTrans[i].Coins = (int)cues[i].CostCoins;
                }
                CuesTrans[i].gameObject.SetActive(true);
            }
            NodeBG[0].gameObject.SetActive(true);
            NodeBG[1].gameObject.SetActive(true);
        }
        else if (stages.Count == 0 && cues.Count == 1)
        {
            // Sets the same values as the one-cue branch above, with the slot activated last.
            CuesTrans[0].CuesIcon.mainTexture = ResourceCuesAsset(cues[0].ID);
            CuesTrans[0].Label.text = string.Format(JsonManager.Instance.languageConfigure[cues[0].Name], JsonManager.Instance.languageConfigure[46]);
            CuesTrans[0].transform.localPosition = new Vector3(CuesTrans[0].transform.localPosition.x, 0.5f * NodeBG[0].transform.localPosition.y + 0.5f * NodeBG[1].transform.localPosition.y, NodeBG[0].transform.localPosition.z);
            CuesTrans[0].ForceLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Force);
            CuesTrans[0].AimLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Aim);
            CuesTrans[0].SpinLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Spin);
            CuesTrans[0].TimeLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Time);
            CuesTrans[0].TraceLabel.text = JsonManager.Instance.GetAttributeStr(cues[0].Trace);
            CuesTrans[0].CuesID = cues[0].ID;
            if (cues[0].CostCoins == 0)
            {
                CuesTrans[0].PriceLabel.text = cues[0].CostCash.ToString();
                CuesTrans[0].Icon.spriteName = "Diamond";
                CuesTrans[0].Cash = (int)cues[0].CostCash;
            }
            else {
                CuesTrans[0].PriceLabel.text = cues[0].CostCoins.ToString();
                CuesTrans[0].Icon.spriteName = "Gold";
                CuesTrans[0].Coins = (int)cues[0].CostCoins;
            }
            CuesTrans[0].gameObject.SetActive(true);
            NodeBG[0].gameObject.SetActive(true);
            NodeBG[0].transform.localPosition = new Vector3(NodeBG[0].transform.localPosition.x, 0.5f * NodeBG[0].transform.localPosition.y + 0.5f * NodeBG[1].transform.localPosition.y, NodeBG[0].transform.localPosition.z);
            NodeBG[1].gameObject.SetActive(false);
        }
        else if (stages.Count == 0 && cues.Count == 2)
        {
            // Sets the same values as the two-cue branch above.
            for (int i = 0; i < cues.Count; i++)
            {
                CuesTrans[i].CuesIcon.mainTexture = ResourceCuesAsset(cues[i].ID);
                CuesTrans[i].Label.text = string.Format(JsonManager.Instance.languageConfigure[cues[i].Name], JsonManager.Instance.languageConfigure[46]);
                CuesTrans[i].ForceLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Force);
                CuesTrans[i].AimLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Aim);
                CuesTrans[i].SpinLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Spin);
                CuesTrans[i].TimeLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Time);
                CuesTrans[i].TraceLabel.text = JsonManager.Instance.GetAttributeStr(cues[i].Trace);
                CuesTrans[i].CuesID = cues[i].ID;
                if (cues[i].CostCoins == 0)
                {
                    CuesTrans[i].PriceLabel.text = cues[i].CostCash.ToString();
                    CuesTrans[i].Icon.spriteName = "Diamond";
                    CuesTrans[i].Cash = (int)cues[i].CostCash;
                }
                else
                {
                    CuesTrans[i].PriceLabel.text = cues[i].CostCoins.ToString();
                    CuesTrans[i].Icon.spriteName = "Gold";
                    CuesTrans[i].Coins = (int)cues[i].CostCoins;
                }
                CuesTrans[i].gameObject.SetActive(true);
            }
            NodeBG[0].gameObject.SetActive(true);
            NodeBG[1].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the path from the ID, so ID 12 loads "Texture/Cues/12"; Resources.Load returns null
    /// when nothing is there.
    /// </summary>
    Texture2D ResourceCuesAsset(int id) 
    {
        return Resources.Load<Texture2D>("Texture/Cues/" + id);
    }
}
