/*
 * Runs the opponent-matching screen. Start removes the main-menu panels, and Show fills in the
 * local player, starts an opponent search and plays the intro tweens. While no opponent is known,
 * FixedUpdate cycles placeholder heads through a shader wipe and counts down a 30-second timeout
 * that rebuilds the main menu. InitRole2Info is the found-opponent callback: setting enemyHeadIcon
 * switches FixedUpdate to a slowing reveal, and WaitPlay and WaitAlpha start. Timing starts the
 * pot count-up, which uses values from SetEntryFee; WaitAlpha waits for it to finish and then
 * loads the game scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RoleMatchingUI : BaseUI
{
	/// <summary>
	/// Static, so it is shared by every instance; the pot counts up to twice this value.
	/// </summary>
	public static long EntryFee = 0;

	public GameObject text1;
	public GameObject text2;

	public GameObject name;

	public TweenPosition role1TwwenPos1;
	public TweenPosition role1TwwenPos2;
	public TweenPosition role2TwwenPos1;
	public TweenPosition role2TwwenPos2;

	public TweenPosition   fundCountTweenPos;
	public TweenPosition   role1FundTweenPos;
	public TweenPosition   role2FundTweenPos;
	public TweenPosition   vsTweenPos;
	
	public TweenAlpha role1FundTweenAlpha;
	public TweenAlpha role2FundTweenAlpha;
	public TweenAlpha role2MaskAlpha;
	public TweenAlpha role2LevelBG;

	public ParticleSystemMove Role1Ect;
	public ParticleSystemMove Role2Ect;

	public Animator Ani_Vs;
	public GameObject LeftCueObj;
	public GameObject RightCueObj;

	public UILabel role1Name;
	public UILabel role1Level;
	public UITexture role1icon;

	public UILabel role2Name;
	public UILabel role2Level;
	public UITexture role2icon;

	public UILabel role1Fund;
	public UILabel role2Fund;
	public UILabel fundCount;

	public Transform fundCountIconTrans;

	public UILabel countdownLabel;

	//硬币动画参数
	public Animator coinsAddAnimator;
	public ParticleSystem coinsAddPar;
	public Transform coinTrans;

	/// <summary>
	/// True from Timing until TotalNum reaches twice EntryFee.
	/// </summary>
	bool isTiming = false;

	public Texture2D [] Effect_Coins;
	public Texture2D [] Effect_Match;
	public UITexture EffectCoins;
	//硬币动画参数

	public GameObject EctObj;
	long Prize = 0;
	private float LastPlayTime = 0;
	private bool IsPlay = false;
	private int index = 0;

	/// <summary>
	/// Ratio of EntryFee to the fee of 8-ball room index 1, set by SetEntryFee, which scales the
	/// count-up speed; while it is 0, TotalNum stays 0.
	/// </summary>
	float multiple;

	public UITexture tex1;
	public UITexture tex2;
	public UITexture Mark;
    public UILabel Tips;
    public TweenAlpha TipsAlpha;
    public int[] TipsLanguageIndexArr;

	public Texture2D [] headIcons;
	/// <summary>
	/// Null while searching; once InitRole2Info assigns it, FixedUpdate stops cycling placeholders
	/// and runs GotEnemyTexture instead.
	/// </summary>
	Texture2D enemyHeadIcon = null;

	/// <summary>
	/// Cleared by InitRole2Info, so the timeout stops once an opponent is found.
	/// </summary>
	public bool isCountdown = true;

	/// <summary>
	/// Time at which Timing ran; the count-up and the animator shutdown both measure from it.
	/// </summary>
	float lastTime = -1;

	/// <summary>
	/// Pot value shown during the count-up, also polled by WaitAlpha to know when to load the
	/// scene.
	/// </summary>
	long TotalNum = 0;

	/// <summary>
	/// Start time of the countdown, set on the first FixedUpdate while it is still -1.
	/// </summary>
	private float timer = -1f;

	long addvalue = 2;

	/// <summary>
	/// Seconds the search may run before it times out.
	/// </summary>
	const int rate = 30;
	/// <summary>
	/// Delay after Timing before the pot starts counting.
	/// </summary>
	private float AnimatePlayDeltaTime = 0.8f;

	void Start()
	{
		if (UIManager.Instance.ContainsUI("MainLeftBottomUI")) {
			UIManager.Instance.DestroyUI("MainLeftBottomUI");
		}
		if (UIManager.Instance.ContainsUI("MainRightTopUI")) {
			UIManager.Instance.DestroyUI("MainRightTopUI");
		}
		if (UIManager.Instance.ContainsUI("MainLeftTopUI")) {
			UIManager.Instance.DestroyUI("MainLeftTopUI");
		}
		// Baseline positions of the two labels; both wipe methods offset the labels from these and
		// snap them back when a wipe completes.
		textt1p = text1.transform.localPosition;
		textt2p = text2.transform.localPosition;
		role2MaskAlpha.gameObject.SetActive (false);
		role2LevelBG.gameObject.SetActive (false);
        // Shows one tip picked at random from the listed language indices; Random.Range with int
        // arguments excludes the upper bound, so every index is reachable.
        if (TipsLanguageIndexArr.Length > 0) {
            if(Tips != null){
                Tips.text = JsonManager.Instance.languageConfigure [TipsLanguageIndexArr [UnityEngine.Random.Range (0, TipsLanguageIndexArr.Length)]];
            }
            TipsAlpha.PlayForward ();
        }
	}

	/// <summary>
	/// Time of the first FixedUpdate after the enemy icon arrived, used to slow the reveal wipe.
	/// </summary>
	float GotEnemyHeadTime = -1f;

	/// <summary>
	/// Next index into headIcons, taken modulo its length, so the cycle wraps around.
	/// </summary>
	private int lastHeadIcon = 3;
	Rect tempRect = new Rect ();
	void FixedUpdate()
	{
		// t is 30 minus whole elapsed seconds; for example, at 30.4 s elapsed (int)30.4 is 30, so
		// t is 0 and the search times out.
		if (isCountdown) {
			if (timer < 0f) {
				timer = Time.time;
			}
			int t = rate - (int)(Time.time - timer);
			// Timeout: this screen destroys itself, restores the three main panels and the mode's
			// center panel, disconnects a side-pocket match session and stops the search sound
			// played in Show.
			if (t <= 0) {
				UIManager.Instance.DestroyUI ("RoleMatchingUI");
				UIManager.Instance.CreateUI ("MainLeftBottomUI", UIManager.Instance.LeftBottom);
				UIManager.Instance.CreateUI ("MainRightTopUI", UIManager.Instance.RightTop);
				UIManager.Instance.CreateUI ("MainLeftTopUI", UIManager.Instance.LeftTop);
				if (UIManager.Instance.ContainsUI ("MainBG")) {
					((MainBG)UIManager.Instance.GetUI ("MainBG")).ShowDefalutBG ();
				}
				if (DataManager.Instance.uiPanelType == UIPanelType.UIType_3D) {
					UIManager.Instance.CreateUI ("MainSingleMatch3DUI", UIManager.Instance.Center3D);
				} else if (DataManager.Instance.uiPanelType == UIPanelType.UIType_2D) {
					UIManager.Instance.CreateUI ("MainCenter2DUI", UIManager.Instance.LeftTop);
				}
				if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) {
					PlayerIOMatchRoomSessionManager.Instance.Disconnect ();
				}
				AudioManager.Instance.StopSound (12);
				AnalyticsManager.Instance.LogScreen("MatchTimeOut");
			}
		}
		// The reveal speed is 1/(elapsed*10+10): 0.1 per step at 0 s (the same as the placeholder
		// cycle), 0.05 at 1 s and about 0.033 at 2 s, so the final wipes decelerate.
		if (enemyHeadIcon == null) {
			UpdateTexturePos ();
		} else {
			if (GotEnemyHeadTime < 0f) {
				GotEnemyHeadTime = Time.time;
			}
			GotEnemyTexture (1 / ((Time.time-GotEnemyHeadTime)*10+10));
		}
		if (isTiming) {
			// TotalNum is (elapsed - 0.8) * 40 * multiple; for example, EntryFee 500 against a
			// room-1 fee of 250 gives multiple 2 and 80 coins per second, so a 1000 pot is reached
			// 12.5 s after the delay.
			if (Time.time - lastTime < AnimatePlayDeltaTime) {
				return;
			}
			if (!coinsAddAnimator.enabled) {
				coinsAddAnimator.enabled = true;
			}
			TotalNum = (long)((Time.time - lastTime-AnimatePlayDeltaTime)*(40*multiple));
			// Shows the exact target instead of an overshoot and stops the particles; reaching
			// this target also releases WaitAlpha.
			if (TotalNum >= EntryFee*2) 
			{
				fundCount.text = MathHelper.Instance.Get888Comma888FormatString(EntryFee*2);
				coinsAddPar.Stop();
				isTiming = false;
			}else{
				fundCount.text = MathHelper.Instance.Get888Comma888FormatString(TotalNum);
			}
		}else if(coinsAddAnimator.enabled && Time.time - lastTime - AnimatePlayDeltaTime > 0.6f){
			coinsAddAnimator.enabled = false;
			coinTrans.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Starts the pot count-up: it turns on the particle movers that fly from each avatar to the
	/// pot icon and records lastTime, which FixedUpdate measures from.
	/// </summary>
	public void Timing()
	{
		isTiming = true;
		NGUITools.SetActive(Role1Ect.gameObject, true);
		NGUITools.SetActive(Role2Ect.gameObject, true);
		Role1Ect.Play(role1icon.transform, fundCountIconTrans, 10);
		Role2Ect.Play(role2icon.transform, fundCountIconTrans, 10);
		
		coinsAddPar.Play();
		lastTime = Time.time;
	}

	/// <summary>
	/// Hides the cue, VS and effect objects so that they appear only when WaitPlay runs. Sound 12
	/// keeps playing until the timeout or InitRole2Info stops it.
	/// </summary>
	public override void Show()
	{
		NGUITools.SetActive(LeftCueObj, false);
		NGUITools.SetActive(RightCueObj, false);
		Ani_Vs.enabled = false;
		NGUITools.SetActive(Role1Ect.gameObject, false);
		NGUITools.SetActive(Role2Ect.gameObject, false);
		NGUITools.SetActive(EctObj, false);
		EffectCoins.gameObject.SetActive (false);
		NGUITools.SetActive(name, false);

		AudioManager.Instance.PlaySound(12, 0.5f);

		// Init Role1 Info
		InitRole1Info();
		// Find Enemy
		GetEnemyInfo ();

		// Init Position
		role1TwwenPos1.PlayForward();
		role2TwwenPos1.PlayForward();

		countdownLabel.text = string.Empty;
	}

	/// <summary>
	/// Reverses the tweens played by Show, WaitPlay and ShowRole2Level, and also the two fund alpha
	/// tweens.
	/// </summary>
	public override void Hide ()
	{
		role1TwwenPos1.PlayReverse();
		role2TwwenPos1.PlayReverse();
		role2LevelBG.PlayReverse ();

		vsTweenPos.PlayReverse();
		role2MaskAlpha.PlayReverse();
		role1TwwenPos2.PlayReverse();
		role2TwwenPos2.PlayReverse();

		fundCountTweenPos.PlayReverse();
		role1FundTweenPos.PlayReverse();
		role2FundTweenPos.PlayReverse();
		role1FundTweenAlpha.PlayReverse();
		role2FundTweenAlpha.PlayReverse();
	}

	/// <summary>
	/// VS reveal for a found opponent: it shows the cues, plays the VS, mask and fund tweens and
	/// hides the tip.
	/// </summary>
	void WaitPlay()
	{
		NGUITools.SetActive(LeftCueObj, true);
		NGUITools.SetActive(RightCueObj, true);
		Ani_Vs.enabled = true;
		vsTweenPos.PlayForward();

		role2MaskAlpha.gameObject.SetActive (true);
		role2MaskAlpha.PlayForward();
		role1TwwenPos2.PlayForward();
		role2TwwenPos2.PlayForward();

		fundCountTweenPos.PlayForward();
		role1FundTweenPos.PlayForward();
		role2FundTweenPos.PlayForward();

		NGUITools.SetActive(EctObj, true);


        Tips.gameObject.SetActive(false);
	}

	/// <summary>
	/// Polls TotalNum once per frame; if EntryFee is 0, the loop ends at once. After 1.5 s it loads
	/// the scene for the game type, with PhysicsTest for any type other than snooker and side
	/// pocket, and per-game achievements are initialised in the load callback.
	/// </summary>
	IEnumerator WaitAlpha()
	{
		while (TotalNum < EntryFee*2) {
			yield return null;
		}
		yield return new WaitForSeconds (1.5f);
		if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker) {
			GameScenesManager.Instance.LoadScene ("Snooker",()=>{
				AchievementManager.Instance.InitPerGame();
			});
		} else if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) {
			GameScenesManager.Instance.LoadScene ("SideScene",()=>{
				AchievementManager.Instance.InitPerGame();
			});
		} else {
			GameScenesManager.Instance.LoadScene ("PhysicsTest",()=>{
				AchievementManager.Instance.InitPerGame();
			});
		}
	}
	/// <summary>
	/// Name and level are set immediately, but the icon is assigned only when the LoadIcon callback
	/// runs.
	/// </summary>
	public void InitRole1Info()
	{
		role1Name.text =
			PlayerDataManager.Instance.currRoledata.userbase.NickName;
		role1Level.text =
			PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
		
		PlayerDataManager.Instance.currRoledata.LoadIcon (PlayerDataManager.Instance.currRoledata.userbase.IconUrl, (icon) => {
			role1icon.mainTexture = icon;
		});
	}

	/// <summary>
	/// A fee of 0 means the configured fee of the selected room for the current mode is used. For
	/// game types other than the three listed, EntryFee keeps its previous value.
	/// </summary>
	public void SetEntryFee(long fee)
	{
		if (DataManager.Instance.GameType == GameType.SingleOnline8Ball) {

			if (fee == 0) {
				EntryFee = JsonManager.Instance.
					singleRoomConfigure8Ball[NewGameManager.Instance.SingleRoomIndex].Entryfee;
			} else {
				EntryFee = fee;
			}
			
		} else 	if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker) {
			if (fee == 0) {
				EntryFee = JsonManager.Instance.
					singleRoomConfigureSnooker[NewGameManager.Instance.SingleRoomIndex].Entryfee;
			} else {
				EntryFee = fee;
			}
		} else if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) {
			if (fee == 0) {
				EntryFee = JsonManager.Instance.
					singleRoomConfigure9Ball[NewGameManager.Instance.SingleRoomIndex].Entryfee;
			} else {
				EntryFee = fee;
			}
		}
		fundCount.text = "0";
		Prize = EntryFee * 2;
		role2Fund.text = role1Fund.text =
			MathHelper.Instance.Get888Comma888FormatString(EntryFee);

		// For example, with EntryFee 1000 and a room-1 8-ball fee of 500, multiple is 2; this
		// room-1 fee is used for every mode.
		multiple = ((float)EntryFee) / JsonManager.Instance.singleRoomConfigure8Ball[1].Entryfee;
	}

	public  void GetEnemyInfo()
	{
		// The tutorial flag is cleared here, so only one match runs as a tutorial.
		if (TutorialLogicHelper.Instance.IsTutorial) {
			TutorialLogicHelper.Instance.IsTutorial = false;
			MathHelper.Instance.ForceAIlevelMax = true;
			// The tutorial's match is played against the computer.
			Protocol.RltSingleRoomMatchResult tutorial = new Protocol.RltSingleRoomMatchResult ();
			tutorial.Rlt = "Faild";
			tutorial.handler ();
		} else {
			MathHelper.Instance.ForceAIlevelMax = false;
			// With a win streak of 3 or more, Random.Range(0,5) yields 0 to 4, so there is a
			// 1-in-5 chance that a locally built "Faild" result with fee 0 is handled instead of a
			// server search.
			if(PlayerDataManager.Instance.currRoledata.playerContestAssets.WinStreak >= 3){
				if (UnityEngine.Random.Range (0, 5) < 1) {
					Protocol.RltSingleRoomMatchResult temp = new Protocol.RltSingleRoomMatchResult ();
					temp.EntryFee = 0;
					temp.Rlt = "Faild";
					temp.handler ();
					return;
				}
			}
			// Otherwise the search request depends on the mode: 8-ball and snooker send the room
			// type of the selected room, and side pocket joins a named match room.
			if (DataManager.Instance.GameType == GameType.SingleOnline8Ball) {
				PlayerIORoomSessionManager.Instance.MatchSingleEnemy (JsonManager.Instance.singleRoomConfigure8Ball [NewGameManager.Instance.SingleRoomIndex].RoomType);
			} else 	if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker) {
				PlayerIORoomSessionManager.Instance.MatchSingleEnemy (JsonManager.Instance.singleRoomConfigureSnooker [NewGameManager.Instance.SingleRoomIndex].RoomType);
			} else if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) {
				PlayerIOMatchRoomSessionManager.Instance.JoinMatchRoom ("NineBallMatchRoom");
			}
		}
	}

	/// <summary>
	/// Stops the timeout first. Icon values that are empty, "X", "M1" or "M2" resolve to a bundled
	/// texture through GetPlayerHead. Any other value is loaded through LoadIcon, and the same
	/// reveal sequence runs in its callback.
	/// </summary>
	public void InitRole2Info(string rolename, string roleLevel)
	{
		isCountdown = false;
		if (string.IsNullOrEmpty(PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl)
			|| PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl.Equals("X")
			|| PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl.Equals("M1")
			|| PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl.Equals("M2")) {
			enemyHeadIcon = Resources.Load<Texture2D> ("Texture/" + PlayerDataManager.Instance.currRoledata.GetPlayerHead (PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl));
			
			role2Name.text = rolename;
			role2Level.text = roleLevel;
			NGUITools.SetActive(name, true);
			StartCoroutine (ShowRole2Level ());
			AudioManager.Instance.StopSound (12);
			AudioManager.Instance.PlaySound (13,0.6f); 

			WaitPlay();

			StartCoroutine(WaitAlpha());
		} else {
			PlayerDataManager.Instance.netWorkRoledata.LoadIcon (PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl, (icon) => {
				enemyHeadIcon = icon;
				role2Name.text = rolename;
				role2Level.text = roleLevel;
				NGUITools.SetActive(name, true);
				StartCoroutine (ShowRole2Level ());
				AudioManager.Instance.StopSound (12);
				AudioManager.Instance.PlaySound (13,0.6f); 
				
				WaitPlay();
				
				StartCoroutine(WaitAlpha());
			},5f);
		}
	}


	/// <summary>
	/// Wipe progress from 0 to 1, shared by UpdateTexturePos and GotEnemyTexture, so the reveal
	/// continues from wherever the placeholder cycle stopped.
	/// </summary>
	float temp = 0;
	Vector3 textt1p;
	Vector3 textt2p;
	int speed2 = 4;
	int slowdown = 0;
	/// <summary>
	/// Adds 0.1 per FixedUpdate, so each wipe takes about ten steps, while the labels slide down by
	/// temp*254. When temp reaches 1, tex1's texture moves to tex2 and tex1 takes the next
	/// placeholder.
	/// </summary>
	public void UpdateTexturePos()
	{
		if (temp >= 1) {
			temp = 0;
			text1.transform.localPosition = textt1p;
			text2.transform.localPosition = textt2p;
			tex1.material.SetFloat ("_Radius", 0);
			tex2.material.SetFloat ("_Radius", -1);
			tex2.mainTexture = tex1.mainTexture;
			tex2.material.SetTexture ("_MainTex", tex1.mainTexture);

			tex1.mainTexture = headIcons [lastHeadIcon++%headIcons.Length];
			tex1.material.SetTexture ("_MainTex", headIcons[lastHeadIcon++%headIcons.Length]);
		} else {
			temp += 0.1f;
			tex1.material.SetFloat ("_Radius", temp);
			tex2.material.SetFloat ("_Radius", temp - 1);
			text1.transform.localPosition = textt1p-new Vector3(0, temp*254,0);
			text2.transform.localPosition = textt2p-new Vector3(0, temp*254,0);
		}
		NGUITools.SetActive(tex1.gameObject, false);
		NGUITools.SetActive(tex2.gameObject, false);
		NGUITools.SetActive(tex1.gameObject, true);
		NGUITools.SetActive(tex2.gameObject, true);
	}
	/// <summary>
	/// The enemy icon enters tex1 at the end of the current wipe, and the Mark is hidden then. It
	/// reaches tex2 after one more wipe, and the early return then stops all further updates.
	/// </summary>
	public void GotEnemyTexture(float speed)
	{
		if (tex2.mainTexture == enemyHeadIcon) {
			return;
		}
		if (temp >= 1) {
			temp = 0;
			text1.transform.localPosition = textt1p;
			text2.transform.localPosition = textt2p;
			tex1.material.SetFloat ("_Radius", 0);
			tex2.material.SetFloat ("_Radius", -1);
			tex2.mainTexture = tex1.mainTexture;
			tex2.material.SetTexture ("_MainTex", tex1.mainTexture);

			Mark.gameObject.SetActive (false);

			tex1.mainTexture = enemyHeadIcon;
			tex1.material.SetTexture ("_MainTex", enemyHeadIcon);
		} else {
			temp += speed;
			tex1.material.SetFloat ("_Radius", temp);
			tex2.material.SetFloat ("_Radius", temp - 1);
			text1.transform.localPosition = textt1p-new Vector3(0, temp*254,0);
			text2.transform.localPosition = textt2p-new Vector3(0, temp*254,0);
		}
		NGUITools.SetActive(tex1.gameObject, false);
		NGUITools.SetActive(tex2.gameObject, false);
		NGUITools.SetActive(tex1.gameObject, true);
		NGUITools.SetActive(tex2.gameObject, true);
	}

	/// <summary>
	/// Waits 0.1 s before showing and tweening the opponent's level background.
	/// </summary>
	IEnumerator ShowRole2Level()
	{
		yield return new WaitForSeconds (0.1f);
		role2LevelBG.gameObject.SetActive (true);
		role2LevelBG.PlayForward ();
	}
	/// <summary>
	/// Returns the fractional part moved into the range -0.5 to 0.5; for example, 2.7 gives 0.7 and
	/// then -0.3, and 2.3 gives 0.3.
	/// </summary>
	float To1(float a)
	{
		float tt = a - (int)a;
		
		if (tt >= 0.5f) {
			return tt-1.0f;
		} else {
			return tt;
		}
	}
}
