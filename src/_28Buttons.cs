/*
 * Drives the betting panel of the twenty-eight card game: fold, two call buttons, a toggleable set
 * of raise-amount buttons and two frames showing the chosen amount. ResetRaiseNumber must run
 * before RaiseButton or Add, because it builds the button lists and fills their amount labels. Add
 * stores a chosen amount in stake and sets raise, so the next call button sends a raise instead of
 * a call. stake, raise, allin and coins are shared state between these handlers. They are reset
 * from TwentyEightClient when the panel is enabled or shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class _28Buttons : MonoBehaviour
{

    [HideInInspector]
    public long stake;
    [HideInInspector]
    public bool needBall;
    [HideInInspector]
    public bool raise;
    [HideInInspector]
    public bool allin;
    [HideInInspector]
    public long coins;
    [SerializeField]
    ClientMap localClient;

    //中间3个下注按钮
    public GameObject raiseButtons;
    //拒绝按钮
    public GameObject dontNeedButton;
    //拒绝按钮上的spriteS
    UISprite dontNeedSptite;
    //拒绝按钮上的碰撞盒子
    BoxCollider box;
    //加注下注按钮初始位置
    Vector3 raiseStartPos;

    //加注下注面板是否显示在屏幕上
    [SerializeField]
    bool inBounds = false;

    /// <summary>
    /// Set in Awake, so it points to the most recently awakened panel.
    /// </summary>
    public static _28Buttons instance;
    //竞游选中框
    public UISprite fram1;
    public UISprite fram2;
    //选中框上的筹码数量
    [SerializeField]
    UILabel number1;
    [SerializeField]
    UILabel number2;
    /// <summary>
    /// Tracks whether the decline button is usable; SetFram also reads it to decide whether the
    /// second frame appears.
    /// </summary>
    bool _3buttonActive = true;

    List<UISprite> raiseIcon;
    List<UILabel> raiseNumber;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        raiseStartPos = raiseButtons.transform.position;
        inBounds = false;
        dontNeedSptite = dontNeedButton.GetComponent<UISprite>();
        box = dontNeedSptite.GetComponent<BoxCollider>();
        fram1.gameObject.SetActive(false);
        fram2.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        stake = TwentyEightClient.instance.stake;
        needBall = false;
        coins = 0;
        // Until Add picks an amount, both call buttons send a plain call.
        raise = false;
    }

    public void FoldButton()
    {
        TwentyEightClient.instance.GiveUp();
        GlobalUI.instance.CloseButtons();
    }

    public void Call1Button()
    {
        if (!raise)
        {
            //当跟注加注都不为false的时候说明为跟注
            if (localClient.coins <= stake)
            {
                allin = true;
                coins = localClient.coins;
            }
            else
            {
                allin = false;
                coins = stake;
            }
            // The first argument is true for this button and false for Call2Button; otherwise the
            // two handlers are the same.
            TwentyEightClient.instance.Call(true, allin, coins);
        }
        else//否则为加注跟注
        {
            // A raise sends the stake picked in Add; allin is not recomputed on this path.
            TwentyEightClient.instance.Raise(true, stake);
        }
        GlobalUI.instance.CloseButtons();
    }

    public void Call2Button()
    {
        if (!raise)
        {
            //当跟注加注都不为false的时候说明为跟注
            if (localClient.coins <= stake)
            {
                allin = true;
                coins = localClient.coins;
            }
            else
            {
                allin = false;
                coins = stake;
            }
            TwentyEightClient.instance.Call(false, allin, coins);
        }
        else//否则为加注跟注
        {
            TwentyEightClient.instance.Raise(false, stake);
        }
        GlobalUI.instance.CloseButtons();
    }

    //显示加注下注按钮信息
    public void RaiseButton()
    {
        // Button states are recomputed only when the panel opens, and each call toggles it open or
        // closed.
        if (!inBounds)//当面板不显示的时候
        {
            //获取本地客户端的金币额度
            long coin = localClient.coins;
            long minRaise = TwentyEightClient.instance.stake;
            for (int i = 0; i < raiseButtons.transform.childCount; i++)
            {
                long raiseCoin = 0;
                // Each label must hold a number here, and long.Parse throws on the "---" text that
                // ResetRaiseNumber writes for missing stakes.
                raiseCoin = long.Parse(raiseNumber[i].text);
                // An amount is disabled when it is at or above the balance, below the current
                // stake, or is the fourth button or later before round 3. Example in round 1 with
                // 30 coins, stake 10 and amounts 5, 10, 15, 25, 50: only 10 and 15 stay enabled.
                if (raiseCoin >= coin || raiseCoin < minRaise || (i > 2 && GlobalUI.instance.currentRound < 3))//判断是否筹码数额是否越界了
                {
                    // Entry 5 of raiseButtonSprite is the shared disabled look; enabled buttons
                    // use the sprite at their own index.
                    raiseIcon[i].spriteName = _28Data.raiseButtonSprite[5];
                    raiseIcon[i].GetComponent<UIButton>().enabled = false;
                }
                else//否则复制
                {
                    raiseIcon[i].spriteName = _28Data.raiseButtonSprite[i];
                    raiseIcon[i].GetComponent<UIButton>().enabled = true;
                }
            }
        }
        inBounds = !inBounds;
        raiseButtons.SetActive(inBounds);
    }

    public void ReUse()
    {
        stake = 0;
        allin = false;
    }

    public void ReturnButton()
    {
        // Leaving is refused while the local player is active in a running game, and a warning
        // (language entry 850) shows instead.
        if (TwentyEightClient.instance[TwentyEightClient.instance.theClientID].canActive && TwentyEightClient.instance.gaming)
        {
            WarnningStruct ws = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[850], () => { UIManager.Instance.Hide("WarnningUI"); });
            WarnningUI.AddWarnning(ws);
            return;
        }

        // Sends the table balance minus the account balance as the coin change, then disconnects
        // and loads the start scene.
        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeCoinsCashInClient(TwentyEightClient.instance[TwentyEightClient.instance.theClientID].coins - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, (int)0);

        PlayerIOBlackJackRoomSessionManager.Instance.Disconnect();
        TwentyEightClient.instance.gaming = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameStart");
    }

    //设置加注按钮的值
    public void ResetRaiseNumber(long[] stake)
    {
        inBounds = false;
        raiseButtons.SetActive(false);
        // The lists are built once, from each child button's sprite and its first child's label,
        // and kept in child order.
        if (raiseNumber == null)
        {
            raiseNumber = new List<UILabel>();
            raiseIcon = new List<UISprite>();
            for (int i = 0; i < raiseButtons.transform.childCount; i++)
            {
                UISprite raiseButton = raiseButtons.transform.GetChild(i).GetComponent<UISprite>();
                UILabel number = raiseButton.transform.GetChild(0).GetComponent<UILabel>();
                raiseNumber.Add(number);
                raiseIcon.Add(raiseButton);
            }
        }
        for (int i = 0; i < raiseNumber.Count; i++)
        {
            // Buttons beyond the length of the stake array show "---".
            if (i < stake.Length)
            {
                raiseNumber[i].text = stake[i].ToString();
            }
            else
            {
                raiseNumber[i].text = "---";
            }
        }
    }

    public void Add(object o)
    {
        // The clicked object must carry a UILabel whose text parses as a number.
        GameObject obj = (GameObject)o;
        long num = long.Parse(obj.GetComponent<UILabel>().text);
        // The panel is open when an amount is clicked, so this call closes it, even if the amount
        // is then refused.
        RaiseButton();
        // An amount above the balance is ignored and the previous stake is kept.
        if (localClient.coins < num)
        {
            return;
        }
        stake = num;
        SetNumberDisplay(stake);
        raise = true;
        SetFram(true);
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            this.stake = TwentyEightClient.instance.stake;
            raiseButtons.SetActive(false);
            SetNumberDisplay(stake);
            this.gameObject.SetActive(true);
        }
        else
        {
            SetFram(false);
            this.gameObject.SetActive(false);
        }
    }

    public void Set3ButtonActive(bool active)
    {
        if (active)
        {
            // Re-enabling an already active button does nothing; disabling always applies.
            if (_3buttonActive)
                return;
            else
            {
                dontNeedSptite.spriteName = "button_dontcall";
                box.enabled = true;
                _3buttonActive = true;
            }
        }
        else
        {
            dontNeedSptite.spriteName = "button_cant";
            box.enabled = false;
            _3buttonActive = false;
        }
    }

    public void SetFram(bool active)
    {
        if (active)
        {
            fram1.gameObject.SetActive(true);
            // The second frame appears only while the decline button is usable.
            if (_3buttonActive)
            {
                fram2.gameObject.SetActive(true);
            }
        }
        else
        {
            fram1.gameObject.SetActive(false);
            fram2.gameObject.SetActive(false);
        }
    }

    public void SetNumberDisplay(long coins)
    {
        // Checks run in order: a zero balance shows 0, an amount at or above the balance shows
        // ALLIN, and a positive amount shows the number. With 20 coins and an amount of 25 both
        // labels read ALLIN; an amount of 0 or less leaves the labels unchanged.
        if (localClient.coins == 0)
        {
            number1.text = "0";
            number2.text = "0";
        }
        else if (coins >= localClient.coins)
        {
            number1.text = "ALLIN";
            number2.text = "ALLIN";
        }
        else if (coins > 0)
        {
            number1.text = coins.ToString();
            number2.text = coins.ToString();
        }
    }

    public void OpenHitFram()
    {
        fram1.gameObject.SetActive(true);
    }
}
