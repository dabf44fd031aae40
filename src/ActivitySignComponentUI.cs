/*
 * Acts as one reward slot in the seven-day sign-in panel and claims that slot's reward when
 * pressed. ActivitySignUI fills Value and ActivityId and sets the slot's lit, claimed and button
 * states. Type (set per slot) picks the kind of reward, and Value is its amount or its cue id. A
 * press adds the reward to an AssetStruct, then either sends the sign-in reward request or uses a
 * free cue, and also records event state and analytics.
 */
using UnityEngine;

public class ActivitySignComponentUI :  BaseUI
{
	/// <summary>
	/// Static, so it is shared by all slots. Once one claim starts, every slot ignores presses, and
	/// nothing in this file clears it.
	/// </summary>
	public static bool IsClaim = false;
	public int ActivityId;
	public int Type;
	public UILabel Num;
	public int Value;
	
	public GameObject GetObj;
	public GameObject LightObj;
	public GameObject RedObj;
	public UIButton ItemBtn;
	
	public UITexture CueIcon;
	public UISprite LevelSpr;
	
	//静态变量   活动id 类型 数值
	public void OnPressHandler()
	{
		// Only the first press anywhere gets past this guard; later presses in the same session
		// return here.
		if(IsClaim)
			return;
		
		IsClaim = true;
		
		GoldAndDiamondData data = null;
		
		AssetStruct asset = new AssetStruct();
		// Type 1 adds coins and type 2 adds cash, and each also builds GoldAndDiamondData with the
		// amount in the matching position. Type 9 adds a cue by id, and type 4 adds a box. Any
		// other Type adds nothing.
		if(Type == 1)
		{
			asset.addCoins(Value);
			data = new GoldAndDiamondData("PopUpActivityUI", Value, 0, transform, true,ActivityId);
		}
		else if(Type == 2)
		{
			asset.addCash(Value);
			
			data = new GoldAndDiamondData("PopUpActivityUI", 0, Value, transform, true,ActivityId);
		}
		else if(Type == 9)
		{
			asset.addCue(Value);
            NewTimeLimitCue.Instance.OnPressUseBtn(SetFreeCue(Value));
		}
		else if(Type == 4)
			asset.addBox(Value);
		
		// Only coin and cash rewards create data, so only they are queued on
		// GoldAndDiamongManager.
		if(data != null)
			GoldAndDiamongManager.Instance.Add(data);
		// A cue reward does not send ReqGetActivitySevenSignReward; it goes through
		// NewTimeLimitCue instead. All other types send the serialized asset to the server.
		if (Type == 9)
        {
            NewTimeLimitCue.Instance.OnPressUseBtn(SetFreeCue(Value));
        }
        else
        {
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetActivitySevenSignReward(asset.ToString());
        }
		// The 128 flag is set after every claim, and the "firstin" analytics event fires only
		// while state 129 is on.
		Eventmanager.Instance.AddState(128L);
		
		AnalyticsManager.Instance.CustomEvent("reward","rewardsignin","all",1);

		if(Eventmanager.Instance.OnState(129L))
		{
                AnalyticsManager.Instance.CustomEvent("reward", "rewardsignin", "firstin", 1);
		}
	}
	
	CueAsset SetFreeCue(int cueid)
    {
        // Builds a cue asset dated now by server time, with no uses and a LifeTime of 24 * 60 =
        // 1440.
        return new CueAsset()
        {
            GotTime   = TimeManager.Instance.ServerTime,
            Id        = cueid,
            UsedTimes = 0,
            LifeTime  = 24 * 60,
        };
    }
	
	public void OnPressOpenUIInfoHandler()
	{
		// GetUI can find the info UI only after CreateUI has made it, so the order matters. Value
		// is passed as the cue id, which holds for type 9 slots.
		UIManager.Instance.CreateUI("ActivitySignComponentInfoUI");
		(((UIManager.Instance.GetUI("ActivitySignComponentInfoUI")) as ActivitySignComponentInfoUI)).InitData(Value);
	}
}
