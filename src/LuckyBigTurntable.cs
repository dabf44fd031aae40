/*
 * Runs a lucky-wheel popup whose slots come from the static TurntablesList strings and whose start
 * button shows only while an Admob ad is loaded. A click draws a weighted random slot, adds a
 * temporary TweenRotation that spins the wheel five turns onto that slot's middle angle, and locks
 * the button. When the spin ends, DesTween removes the tween and either requests a coin, cash or
 * box reward from the server or, for an ad slot, shows an ad. Both paths end in GetReward, which
 * unlocks the button and displays the prize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuckyBigTurntable : BaseUI
{
    /// <summary>
    /// Shared by every instance. Init treats each list entry as a slot string in the format
    /// WrapItem.Init parses, and matches entries to WrapItemsList by position.
    /// </summary>
    static public TurntableList TurntablesList = new TurntableList();
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    public TweenAlpha MaskAlpha;

    public TweenRotation needle;
    public GameObject mRoolPanel;

    /// <summary>
    /// Slot index chosen by Roll and read later by DesTween and GetReward, after the spin has
    /// ended.
    /// </summary>
    public int RewardIndex = 0;

    public GameObject StartObj;
    public GameObject WaitObj;

    public UILabel RewardLable;
    public UISprite RewardIcon;
    public GameObject RewardObj;

    public UIButton StartBtn;

    /// <summary>
    /// Wheel slots in wheel order. Init indexes this list with TurntablesList positions, so it
    /// needs at least as many entries as that list.
    /// </summary>
    public List<WrapItem> WrapItemsList = new List<WrapItem>(); 

    //动画控制
    private TweenRotation mNowTween = null;
    /// <summary>
    /// Cleared together with ISPlayFinish when a spin starts and set again in GetReward; OnClick
    /// needs both to be true.
    /// </summary>
    private bool isPause = true;
    //一次抽奖是否完成
    private bool ISPlayFinish = true;

    #region BaseUI

    /// <summary>
    /// The reward banner is hidden before the slots are refreshed, so a prize from an earlier spin
    /// is not left showing.
    /// </summary>
    public override void Show()
    {
        RewardObj.SetActive(false);
        SetBtnShow();
        Init();
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    #endregion

    /// <summary>
    /// Ignored while a spin or its reward delay is still running.
    /// </summary>
    public void OnClick()
    {
        if (ISPlayFinish && isPause)
        {
            Roll();
        }
    }

    /// <summary>
    /// Polls the ad state every frame and flips the start and wait objects only when they disagree
    /// with it, so an ad that finishes loading reveals the start button.
    /// </summary>
    void Update()
    {
        if (AdmobHelper.Instance.IsLoaded())
        {
            if (!StartObj.activeSelf)
            {
                StartObj.SetActive(true);
                WaitObj.SetActive(false);
            }
            
        }
        else
        {
            if (StartObj.activeSelf)
            {
                StartObj.SetActive(false);
                WaitObj.SetActive(true);
            } 
        }
    }
    private void Init()
    {
        // With a null or empty list the slots keep their existing values.
        if (TurntablesList.list != null && TurntablesList.list.Count > 0)
        {
            for (int i = 0; i < TurntablesList.list.Count; i++)
            {
                WrapItemsList[i].Init(TurntablesList.list[i]); 
            }
        }
    }

    /// <summary>
    /// Same switch as Update, but applied unconditionally.
    /// </summary>
    private void SetBtnShow()
    {
        if(AdmobHelper.Instance.IsLoaded())
        {
            StartObj.SetActive(true);
            WaitObj.SetActive(false);
        }
        else
        { 
            StartObj.SetActive(false);
            WaitObj.SetActive(true);
        }
    }

    private void Roll()
    {
        // Every spin sends the "all" analytics event; the "firstin" event is sent only when
        // Eventmanager reports state 65.
        Eventmanager.Instance.AddState(64L);
        AnalyticsManager.Instance.CustomEvent("ingame", "luckyads", "all", 1);
        

        if (Eventmanager.Instance.OnState(65L))
        {
            AnalyticsManager.Instance.CustomEvent("ingame", "luckyads", "firstin", 1);
        }
        // GetReward shifts the icon right by half the label width, so the icon position is reset
        // on each spin; without this the shift would pile up.
        RewardIcon.transform.localPosition = new Vector3(10, 0, 0);
        RewardLable.transform.localPosition = new Vector3(-25, 0, 0);
        RewardObj.SetActive(false);
        // Weighted draw: randomNumber runs from 0 to 9999, and ItemRank values are added in slot
        // order until the sum reaches it. With ranks 5000, 3000 and 2000, a draw of 6200 passes
        // slot 0 (sum 5000) and stops at slot 1 (sum 8000). If the ranks sum to less than the
        // draw, no slot is chosen and no spin starts.
        int threshold = 10000;//一万个可能性
        int randomNumber = UnityEngine.Random.Range(0, threshold);
        int currentThreashold = 0;
        for (int n = 0; n < WrapItemsList.Count; n++)
        {
            currentThreashold += WrapItemsList[n].ItemRank;
            if (randomNumber <= currentThreashold)
            {
                RewardIndex = n;

                // The stop angle is the middle of the slot's range: MinAngle 40 and MaxAngle 80
                // give 20 + 40 = 60.
                float tempFloat = (WrapItemsList[n].MaxAngle - WrapItemsList[n].MinAngle) / 2;
                tempFloat += WrapItemsList[n].MinAngle;

                //创建转盘滚动动画队列
                TweenRotation TRotation = mRoolPanel.AddComponent<TweenRotation>();

                // Euler z is reported from 0 to 360. Values above 180 become negative, so 300
                // starts the tween at -60 and the spin begins where the needle stands.
                if (needle.transform.localEulerAngles.z > 180)
                {
                    TRotation.from = new Vector3(0, 0, -(360 - needle.transform.localEulerAngles.z));
                }
                else
                {
                    TRotation.from = new Vector3(0, 0, needle.transform.localEulerAngles.z);
                }
                TRotation.duration = 5f;
                // The turn count is tied to duration: 5 × 360 gives 1800 degrees of full turns
                // before the stop angle is added.
                TRotation.to = new Vector3(0, 0, TRotation.duration * 360 + tempFloat);

                //设置转盘动画结束回调
                TRotation.callWhenFinished = "DesTween";
                // DesTween is attached as the finish handler that pays out and unlocks.
                TRotation.onFinished.Add(new EventDelegate(DesTween));

                //设置转盘动画曲率
                TRotation.animationCurve = needle.animationCurve;

                //设置转盘动画正向播放
                TRotation.Play(true);

                //设置控制逻辑
                ISPlayFinish = false;
                mNowTween = TRotation;

                isPause = false;

                // Both the button's isEnabled flag and its component are turned off for the spin;
                // GetReward turns both back on.
                StartBtn.isEnabled = false;
                StartBtn.enabled = false;
                
                break;
            }
        }
    }

    //动画结束回调
    void DesTween()
    {
        // Removes the spin's tween. Type 0 (RewardType.Ads) goes to WaitLoadAds. Types 1, 2 and 3
        // add ItemNum coins, cash or boxes to an AssetStruct, and its string form is sent with
        // ReqGetTurntableReward before the reward is shown.
        Destroy(mNowTween);
        if (WrapItemsList[RewardIndex].ItemType != 0)
        {
            AssetStruct asset = new AssetStruct();
            if (WrapItemsList[RewardIndex].ItemType == 1)
            {
                asset.addCoins(WrapItemsList[RewardIndex].ItemNum);
            }
            else if (WrapItemsList[RewardIndex].ItemType == 2)
            {
                asset.addCash(WrapItemsList[RewardIndex].ItemNum);
            }
            else if (WrapItemsList[RewardIndex].ItemType == 3)
            {
                asset.addBox(WrapItemsList[RewardIndex].ItemNum);
            }
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetTurntableReward(asset.ToString());
            SetBtnShow();
            StartCoroutine(GetReward());
        }
        else
        {
            StartCoroutine(WaitLoadAds());
        }
        
    }
    //退出
    public void OnCloseHandler()
    {
        // Only hides the popup; PlayHideOutFinished is what destroys it.
        UIManager.Instance.Hide("LuckyBigTurntable");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("LuckyBigTurntable");
    }

    /// <summary>
    /// After a 0.5 s pause, unlocks spinning, plays a sound and shows the prize, using language
    /// entry 696 as the format string.
    /// </summary>
    IEnumerator GetReward()
    {
        yield return new WaitForSeconds(0.5f);
        ISPlayFinish = true;
        isPause = true;
        StartBtn.isEnabled = true;
        StartBtn.enabled = true;
        AudioManager.Instance.PlaySound(19, -1f);
        RewardObj.SetActive(true);
        
        // Ad slots show a count of 1, the same as the slot label set in WrapItem.
        if (WrapItemsList[RewardIndex].ItemType == 0)
        {
            RewardLable.text = string.Format(JsonManager.Instance.languageConfigure[696], 1);
        }
        else
        {
            RewardLable.text = string.Format(JsonManager.Instance.languageConfigure[696], WrapItemsList[RewardIndex].ItemNum);
        }
        
        RewardIcon.spriteName = WrapItemsList[RewardIndex].Icon.spriteName;
        // The icon starts at x = 10 from Roll and moves right by half the label width, so an
        // 80-wide label puts it at 50.
        RewardIcon.transform.localPosition = new Vector3(RewardIcon.transform.localPosition.x + RewardLable.width / 2,
            RewardIcon.transform.localPosition.y,
            RewardIcon.transform.localPosition.z);
        
    }

    /// <summary>
    /// GetReward is started first and runs alongside this coroutine. After the same 0.5 s the
    /// button state is rechecked, and an ad is shown unless BattleEndUI is open.
    /// </summary>
    IEnumerator WaitLoadAds()
    {
        StartCoroutine(GetReward());
        yield return new WaitForSeconds(0.5f);  
        SetBtnShow();
        
        if(!UIManager.Instance.ContainsUI("BattleEndUI"))
        {
            AdmobHelper.Instance.ShowAds();
        }
        
    }
}
