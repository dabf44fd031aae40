/*
 * Applies a server grant of assets to the client: the asset code string is parsed into an
 * AssetStruct, then cue fragments, whole cues, boxes, coins and cash are credited or shown in that
 * order. Each kind of asset goes to whichever screen is open (OpenBoxUI, TechnologyUI, ShopUI) or
 * to a popup created on the spot. The cue step can use up the box count, so the box step after it
 * does not credit the boxes a second time. Last, if the activity sign-in panel is showing, the
 * grant is counted as that day's sign-in.
 */
using PlayerIOClient;
using System;
using UnityEngine;

namespace Protocol
{
    public class RltGotAssets : RltProtocolBase
    {
        /// <summary>
        /// Raw asset code as received; handler parses it into a new AssetStruct each time it runs.
        /// </summary>
        private String assetsCode;

        public RltGotAssets()
        {
        }

        public string AssetsCode
        {
            get
            {
                return assetsCode;
            }

            set
            {
                assetsCode = value;
            }
        }

        public override void handler()
        {
            AssetStruct assets = new AssetStruct(assetsCode);
            if (UIManager.Instance.ContainsUI("Loading"))
            {
                UIManager.Instance.Hide("Loading");
            }
            if (assets.fragsCueID.Count > 0)
            {

                for (int i = 0; i < assets.fragsCueID.Count; i++)
                {
                    // AddFragsNumber records this cue fragment and returns a count that is
                    // forwarded to the UI; a count of -1 is handled apart below.
                    int fragCount = CueFragsManager.Instance.AddFragsNumber(assets.fragsCueID[i]);
                    if (UIManager.Instance.ContainsUI("OpenBoxUI"))
                    {
                        (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).GotFrag(assets.fragsCueID[i], (int)assets.coins, fragCount);
                    }
                    else
                    {
                        UIManager.Instance.CreateUI("PopUpGotFragUI");
                        PopUpGotFragUI ui = UIManager.Instance.GetUI("PopUpGotFragUI") as PopUpGotFragUI;
                        // A count of -1 makes the popup receive the fixed value 888 in place of
                        // the granted coin amount.
                        if (fragCount == -1)
                        {
                            ui.Init(assets.fragsCueID[i], 888, fragCount, false);
                        }
                        else
                        {
                            ui.Init(assets.fragsCueID[i], (int)assets.coins, fragCount, false);
                        }
                        ui.SetActivity_SignInShow();
                    }
                }
            }
            if (assets.cueID.Count > 0)
            {
                for (int i = 0; i < assets.cueID.Count; i++)
                {
                    CueAsset getCue = new CueAsset();
                    getCue.GotTime = DateTime.UtcNow;
                    getCue.Id = assets.cueID[i];
                    getCue.UsedTimes = 0;
                    // Each cue ID becomes a fresh owned cue stamped with the current UTC time and
                    // zero uses, and the same object is also handed to NewTimeLimitCue.
                    PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Add(getCue);
                    NewTimeLimitCue.Instance.WhenBuyCue(getCue);
                    // The cue popup appears only when neither TechnologyUI nor OpenBoxUI is open.
                    // When it does, boxes are credited here and assets.box is set to 0, so the box
                    // step below is skipped and no box popup follows; with two cues the credit
                    // happens on the first pass only.
                    if (!UIManager.Instance.ContainsUI("TechnologyUI") && !UIManager.Instance.ContainsUI("OpenBoxUI"))
                    {
                        UIManager.Instance.CreateUI("PopupGetCueUI");
                        PopupGetCueUI ui = UIManager.Instance.GetUI("PopupGetCueUI") as PopupGetCueUI;
                        ui.Init(getCue.Id);
                        if (assets.box > 0)
                        {
                            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box += assets.box;
                            assets.box = 0;
                        }
                    }
                    if (UIManager.Instance.ContainsUI("TechnologyUI"))
                    {
                        (UIManager.Instance.GetUI("TechnologyUI") as TechnologyUI).RefreshCues(assets.cueID[i]);
                    }

                }
            }

            // Boxes are still pending here only when no cue popup took them. With OpenBoxUI open
            // and ShopUI closed, the box screen opens the box at once; otherwise a box popup is
            // built.
            if (assets.box > 0)
            {
                PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box += assets.box;

                if (UIManager.Instance.ContainsUI("OpenBoxUI") && !UIManager.Instance.ContainsUI("ShopUI"))
                {
                    (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).SetBoxUIShow();
                    (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).OnPressOpenBoxHandler();
                }
                else
                {
                    UIManager.Instance.CreateUI("PopupGetBoxUI");
                    if (UIManager.Instance.ContainsUI("OpenBoxUI"))
                    {
                        (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).SetBoxUIShow();
                    }
                    // After a rank reward claim the popup shows PopupRankRewardUI.BoxNum rather
                    // than this message's count, while the Box credit above still used assets.box.
                    if (PopupRankRewardUI.IsClaimReward == true)
                    {
                        (UIManager.Instance.GetUI("PopupGetBoxUI") as PopupGetBoxUI).Init(PopupRankRewardUI.BoxNum);

                    }
                    else
                    {
                        (UIManager.Instance.GetUI("PopupGetBoxUI") as PopupGetBoxUI).Init(assets.box);
                    }

                }



            }
            // When fragments arrived while OpenBoxUI is open, the coins already went to GotFrag,
            // so the coin and cash effect plays only in the other cases and only for a positive
            // amount.
            if (assets.fragsCueID.Count == 0 || !UIManager.Instance.ContainsUI("OpenBoxUI"))
            {
                if (assets.coins > 0 || assets.cash > 0)
                {
                    GoldAndDiamongManager.Instance.SetGoldOrDiamondEffect(assets.coins, assets.cash);
                }
            }

            // A grant that lands while the sign-in panel is visible is taken as a seven-day
            // sign-in.
            if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
            {
                if ((UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).SignInUIObj.gameObject.activeSelf == true)
                {
                    PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignLasetTime = TimeManager.Instance.ServerTime;
                    // The streak restarts at 1 when the server date is a Monday and otherwise
                    // grows by one.
                    if (Week(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignLasetTime) == 1)
                    {
                        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignCount = 1;
                    }
                    else
                    {
                        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignCount++;
                    }
                    (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).RefreshData();
                    ActivitySignComponentUI.IsClaim = false;
                    RedIconManager.Instance.RefreshReadIconChange();
                }
            }
            
     
        }

        /// <summary>
        /// Converts a date's day to a Monday-first number: DayOfWeek runs Sunday=0 to Saturday=6,
        /// so Sunday maps through weekArr[0] to 7 and Monday through weekArr[1] to 1.
        /// </summary>
        private int Week(DateTime date)
        {
            int[] weekArr = new int[] { 7, 1, 2, 3, 4, 5, 6 };
            return weekArr[Convert.ToInt32(date.DayOfWeek.ToString("d"))];
        }
    }
}
