/*
 * Runs the table UI for a round-based ball game. Awake publishes the object as a static singleton,
 * and Start hands the three seat maps to TwentyEightClient in middle, left, right order before
 * initializing that client. StartGame and the delayed CloseUI coroutine bracket each game: they
 * reset the jackpot, the round counter, the button panel, the seats and the ball positions. While
 * a game runs, other code reaches the jackpot and round display through small forwarding methods
 * that pass straight to the JackpotController and RoundController held here.
 */
using UnityEngine;
using System.Collections;

public class GlobalUI : MonoBehaviour
{

    public static GlobalUI instance;

    [SerializeField]
    private ClientMap leftClient;
    [SerializeField]
    private ClientMap rightClient;
    public ClientMap middleClient;
    [SerializeField]
    private JackpotController jackpot;
    [SerializeField]
    private RoundController round;
    [SerializeField]
    private GameObject showScoreButton;


    private int maxRound = 10;

    [HideInInspector]
    public int currentRound
    {
        get
        {
            return round.currendRound;
        }

        // Setting the round also reloads the round limit from _28Data, so both RoundController
        // labels refresh together.
        set
        {
            round.currendRound = value;
            round.maxRound = _28Data.GetMaxRound();
        }
    }

    void Awake()
    {
        // Assigning in Awake lets other objects' Start methods reach GlobalUI.instance during the
        // same scene load.
        GlobalUI.instance = this;
    }

    // Use this for initialization
    void Start()
    {
        jackpot.ReUse();
        _28Buttons.instance.SetActive(false);
        round.currendRound = 0;
        round.maxRound = 10;
       
        showScoreButton.SetActive(false);

        //*********************** _28 Client
        TwentyEightClient.instance.clientMaps = new ClientMap[3];
        // Index 0 is the middle seat, 1 the left and 2 the right; ClientInitialize runs only after
        // all three slots are filled.
        TwentyEightClient.instance.clientMaps[0] = middleClient;
        TwentyEightClient.instance.clientMaps[1] = leftClient;
        TwentyEightClient.instance.clientMaps[2] = rightClient;
        TwentyEightClient.instance.ClientInitialize();
    }

    public void StartGame()
    {
        leftClient.CloseUI();
        rightClient.CloseUI();
        middleClient.CloseUI();
        jackpot.ReUse();
        round.currendRound = 0;
        // Start used a fixed limit of 10, while each new game takes its limit from _28Data.
        round.maxRound = _28Data.GetMaxRound();
        round.gameObject.SetActive(true);
        _28Buttons.instance.ReUse();
        // Any exception from resetting the static ball dictionary is swallowed, so the rest of the
        // reset still runs.
        try
        {
            _28BallUnit.ResetBallsPosition();
        }
        catch { }
        showScoreButton.SetActive(false);

        SetJackPot();
        CloseButtons();
        CutDownController.instance.Close();
        
        AudioManager.Instance.PlayNumberVoice(150);
    }
    public void SetJackPot()
    {
        CutDownController.instance.Close();
        // The last entry of the stake array becomes the jackpot's max stake, which the jackpot's
        // stake setter compares against to show "MAX"; an empty array would throw on index -1.
        long[] stake = _28Data.GetStakeIndex();
        _28Buttons.instance.ResetRaiseNumber(stake);
        jackpot.maxStake = stake[stake.Length - 1];
       
    }
    public void CloseUI()
    {
        // Returns at once. The teardown runs 6 seconds later in WaitForCloseUI, and the score
        // button is hidden a further 2 seconds after that.
        StartCoroutine(WaitForCloseUI());   
    }
    IEnumerator WaitForCloseUI()
    {
        yield return new WaitForSeconds(6f);
        jackpot.ReUse();

        _28Buttons.instance.SetActive(false);

        leftClient.CloseUI();
        rightClient.CloseUI();
        middleClient.CloseUI();
        round.gameObject.SetActive(false);
        HideBallArea.instance.CloseUI();

        try
        {
            _28BallUnit.ResetBallsPosition();
        }
        catch { }

        // The 8 second countdown starts only when more than one player was at the table when the
        // game began.
        if (TwentyEightClient.instance.playerCountOnStart > 1)
        {
            // 更改超时时间
            CutDownController.instance.CutDown(8f);
        }

        yield return new WaitForSeconds(2f);

        showScoreButton.SetActive(false);
    }
    public void ShowButtons()
    {
        _28Buttons.instance.SetActive(true);
        // In round 1 the three-button group is hidden and the hit frame is opened; every other
        // round shows the three buttons.
        if (round.currendRound == 1)
        {
            _28Buttons.instance.Set3ButtonActive(false);
            _28Buttons.instance.OpenHitFram();
        }
        else
        {
            _28Buttons.instance.Set3ButtonActive(true);
        }
    }

    public void CloseButtons()
    {
        _28Buttons.instance.SetActive(false);
    }


    public void ShowScore(int[] publicBall, int hideBall)
    {
        // The hidden ball goes first, followed by the public balls: hideBall 7 with publicBall
        // {3,5} gives {7,3,5}, and the dialog sums these ids as the score.
        int[] newBalls = new int[publicBall.Length + 1];
        newBalls[0] = hideBall;
        for (int i = 0; i < publicBall.Length; i++)
        {
            newBalls[i + 1] = publicBall[i];
        }
        ShowScoreDialog.instance.ShowScore(newBalls);
    }

    public void ShowWin(long coins)
    {
        // Only reveals the score button; OnShowScoreClick then asks TwentyEightClient for the
        // score and hides the button again.
        showScoreButton.SetActive(true);
    }
    public void OnShowScoreClick()
    {
        TwentyEightClient.instance.ShowScore();
        showScoreButton.SetActive(false);
    }


    public void ChangeRound(int delta)
    {
        // Clamped only at the top: with maxRound 10, current 9 and delta 3 give 10, while negative
        // deltas have no lower bound.
        round.currendRound = round.currendRound + delta;
        if (round.currendRound > round.maxRound)
        {
            round.currendRound = round.maxRound;
        }
    }

    public void ChangeCoins(long delta, Transform from)
    {
        jackpot.InputCoins(delta, from);
    }

    public void FocueWinner(Transform coinTransform)
    {
        jackpot.MoveToWinner(coinTransform);
    }

    public void ChangeStake(long stake)
    {
        jackpot.stake = stake;
    }
	/// <summary>
	/// Hides the object after the given seconds, then calls Countdown with offset 0 and time 5.
	/// </summary>
	public IEnumerator WaitForClose(float time, GameObject obj)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
		Countdown(0,5f);
	}
	public void Countdown(float offset,float time)
	{
		
        StartCoroutine(ICountDown(offset, time));
	}
	IEnumerator ICountDown(float offset, float time)
	{
	    yield return null;
	}
}
