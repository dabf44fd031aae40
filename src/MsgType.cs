using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the numeric ids of network messages and the two lookup tables built from them. Ids 1 to 63
/// form one block and ids 10001 to 10072 another. Init fills lastTime with a float for part of the
/// first block. It fills map with a Type for every id of the second block, found by name in the
/// Protocol namespace. Both tables are null until Init runs, and each call replaces them with fresh
/// dictionaries.
/// </summary>
public class MsgType
{
	/// <summary>
	/// These are static fields, not constants, so they cannot serve as switch case labels, and
	/// reassigning one changes its key for any later Init call. The ids Init adds must stay
	/// distinct, because Dictionary.Add throws ArgumentException on a repeated key.
	/// </summary>
	public static int ReqEnemyUserID=1;   
	
	public static int SyncShotTimeData=2;   
	
	public static int SyncCueForceValue=3;   
	
	public static int SyncCuePivotAngles=4;   
	
	public static int SyncCueSlopeValue=5;   
	
	public static int SyncWhiteBallPosition=6;   
	
	public static int SyncBallPivotTransAndRadius=7;   
	
	public static int ReqChangeTurn=8;   
	
	public static int SyncAllIsSleeping=9;   
	
	public static int SyncBallsBodyParam=10;   
	
	public static int SyncShotBall=11;   
	
	public static int SyncTriggerEnter=12;   
	
	public static int SyncBallAudio=13;   
	
	public static int ReqSaveUserInfo=14;   
	
	public static int ReqMyServerID=15;   
	
	public static int ReqInitialPlayerInfos=16;   
	
	public static int ReqRingsInfo=17;   
	
	public static int ReqWonGame=18;   	
	
	public static int ReqExitGame=19;   
	
	/// <summary>
	/// Request and result ids do not share one offset. ReqEnemyUserID 1 and RltEnemyUserID 10002
	/// differ by 10001, but SyncBallPos 20 and RltBallPos 10016 do not, so a result id cannot be
	/// computed from a request id.
	/// </summary>
	public static int SyncBallPos=20;   
	
	public static int SyncInHole=21;   
	
	public static int SyncShotCurrTime=22;   
	
	/// <summary>
	/// ReqStartGame has no lastTime entry, like ReqInitialPlayerInfos, ReqWonGame and the other
	/// request ids Init skips. Reading lastTime[ReqStartGame] through the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	public static int ReqStartGame=23;   				//	废案座位号很重要，客户端进入游戏场景准备好后，发起开始游戏请求
	
	public static int ReqBuyCue=24;   
	
	public static int SyncPlayWithAIResult=25;    //PlayWithAI
	
	public static int ReqPlayWithAIStart=26;   
	
	public static int ReqReConnectData=27;   

	/// <summary>
	/// This is the one id that Init seeds in lastTime below zero.
	/// </summary>
	public static int ReqGetFreeCoins=28; 

	public static int ReqChangeCue=29; 

	public static int ReqReChargeCue=30; 

	public static int ReqAddTechPoint=31; 

	public static int ReqOthersAchievements=32;
	
	public static int ReqAddAchievementsProgress=33; 
	
	public static int SyncShotBallAI=34; 
	
	public static int ReqGiveShot=35; 		//流局 
	
	public static int ReqOpenBox=36;
	
	public static int ReqActivityProgressInfo=37;
	/// <summary>
	/// 玩家签到
	/// </summary>
	public static int ReqSign=38;

	/// <summary>
	/// Follows ReqSign at 38; no field here uses 39.
	/// </summary>
	public static int ReqGetConditionActivityReward=40;

	public static int ReqSelectHole=41;

	public static int ReqPurchaseProduct=42;
	
	public static int ReqDealOrder=43;
	
	public static int ReqBindProfile=44;
	
	public static int ReqBuy=45;

	public static int ReqReconnectPlayWithAI=46;
	
	public static int ReqChat=47;

	public static int ReqGetTurntableReward=48;  //请求获取幸运转盘奖励

	public static int ReqReMatch=49;
	
	public static int ReqSetCountry=50;
	
	public static int ReqRankReward=51;	//领取排行榜奖励
	
	public static int SyncRankToAnother=52;	//服务器通知玩家：你的排名发生改变
	
	public static int ReqGetLifeTimeLimitCue=53;
	
	public static int ReqBuyLifeTimeLimitCue=54;	//玩家购买限时球杆 
	
	public static int SyncCreateRoomSuccess=55;	//利用服务器分配的RoomID 创房成功
	

	
	public static int ReqGetActivitySevenSignReward=56;	//玩家领取活动七日签到奖励
	
	public static int ReqUseCash=57; //兑换现金

	//28游戏协议
	
	public static int Req28GoRoom=58;
	
	/// <summary>
	/// Along with Req28GoRoom, ids 58 to 62 get no lastTime entry.
	/// </summary>
	public static int Req28Call=59;
	
	public static int Req28Raise=60;

	public static int Req28ShowScore=61;

	public static int Req28Fold=62;
	
	public static int ReqUseCoins=63;
	
	
	/// <summary>
	/// The second block starts at 10001 and runs without gaps to 10072, and Init gives each of
	/// these ids a map entry.
	/// </summary>
	public static int RltSingleRoomMatchResult=10001;   
	
	public static int RltEnemyUserID=10002;   
	
	public static int RltShotTimeData=10003;   
	
	public static int RltCueForceValue=10004;   
	
	public static int RltCuePivotAngle=10005;   
	
	public static int RltCueSlopeValue=10006;   
	
	public static int RltWhiteBallPosition=10007;   
	
	public static int RltBallPivotTransAndRadius=10008;   
	
	public static int RltCurrentPlayerAndTime=10009;   
	
	public static int RltAllIsSleeping=10010;   
	
	public static int RltBallsBodyParam=10011;   
	
	public static int RltShotBall=10012;   
	
	public static int RltTriggerEnter=10013;   
	
	public static int RltBallAudio=10014;   
	
	public static int RltMyServerID=10015;   
	
	public static int RltBallPos=10016;   
	
	public static int RltSingleGameResult=10017;   	
	
	public static int RltShotCurrTime=10018;   
	
	public static int RltBuyCue=10019;   
	
	public static int RltTargetBall=10020;   
	
	public static int RltLevelUp=10021;   
	
	public static int RltVipLevelUp=10022;   
	
	public static int RltAllInRoomResult=10023;   		//所有用户进入房间成功，房间进入游戏状态
	
	public static int RltPleasePrepareReConnect=10024;   
	
	public static int RltGetFreeCoins=10025;  
	
	public static int RltChangeCue=10026;  
	
	public static int RltReChargeCueSuccess=10027;  
	
	public static int RltAddTechPointSuccess=10028;  
	
	public static int RltInitialCoinsSuccess=10029; //提取玩家相关信息成功

	public static int RltAttributeAddition=10030;//球杆属性附加属性
	
	public static int RltShowTeckSkillOnTips=10031;   
	
	public static int RltAddCupProgressSuccess=10032;  
	
	public static int RltOthersAchievements=10033;  
	
	public static int RltAchieveAchievements=10034;  
	
	
	public static int RltCurrentPlayerAndTimeSnooker=10035;  
	
	public static int RltSnookerScore=10036;  
	
	public static int RltGotAssets=10037;  
	
	public static int RltActivityProgressInfo=10038;  
	
	public static int RltSelectHole=10039;  

	/// <summary>
	/// 返回玩家购买或兑换 coin 或 gem 物品的结果
	/// </summary>
	public static int RltPurchaseProduct=10040;  

	/// <summary>
	/// 返回整个支付订单，包括失败的
	/// </summary>
	public static int RltDealOrder=10041;  
	
	public static int RltBindProfile=10042;  
	
	public static int RltWinABox=10043;  

	//事件服务器返回结果。
	public static int RltResourceEvent=10044;  
	
	public static int RltCustomEvent=10045;  
	
	public static int RltGetCoinsOrGems=10046;  
	
	public static int RltGameFinishedResult=10047;  
	
	public static int RltChat=10048;  
	/// <summary>
	/// 玩家签到。签到结果
	/// 如果已经签到过，会设置安全字段signFlagInfo以帮助玩家补签。
	/// </summary>
	public static int Rlt7DaysSign=10049;  

	/// <summary>
	/// 双方一致可以认为游戏结束，流局
	/// </summary>
	public static int RltGiveShot=10050;

	public static int RltExpChanged=10051;
	public static int RltReMatchingState=10052;
	
	public static int RltRankReward=10053;	//领取排行榜奖励，玩家排名发生变化
	
	public static int RltRankToAnother=10054;	
	
	public static int RltGetLifeTimeLimitCue=10055;	
	
	public static int RltBuyLifeTimeLimitCue=10056;

	public static int RltCurrentPlayerAndTimeSide=10057;

	public static int RltMatchSuccessAndNeedCreateRoom=10058;
	
	public static int RltCreateRoomSuccess=10059;

	/// <summary>
	/// 兑换现金
	/// </summary>
	public static int RltUseCash=10060; 

	/// <summary>
	/// 跟进下注
	/// </summary>
	public static int Rlt28Call=10061; 

	/// <summary>
	/// 改变玩家行动回合
	/// </summary>
	public static int Rlt28ChangeTurn=10062; 

	/// <summary>
	/// 玩家放弃（弃牌）
	/// </summary>
	public static int Rlt28Fold=10063; 

	/// <summary>
	/// 玩家发牌进入牌桌
	/// </summary>
	public static int Rlt28GoRoomGaming=10064; 

	/// <summary>
	/// 游戏开始，需要玩家准备
	/// </summary>
	public static int Rlt28GoRoomStart=10065; 

	/// <summary>
	/// 有玩家加入
	/// </summary>
	public static int Rlt28PlayerComeIn=10066; 

	/// <summary>
	/// 有玩家退出
	/// </summary>
	public static int Rlt28PlayerLeave=10067; 

	/// <summary>
	/// 玩家加注
	/// </summary>
	public static int Rlt28Raise=10068; 

	/// <summary>
	/// 一个玩家的游戏结果
	/// </summary>
	public static int Rlt28Result=10069; 

	/// <summary>
	/// 翻牌
	/// </summary>
	public static int Rlt28ShowScore=10070; 

	/// <summary>
	/// 游戏开始
	/// </summary>
	public static int Rlt28StartGame=10071; 

	public static int Rlt28JoinRoomFaild=10072; 
 	
	/// <summary>
	/// Keys are the ids from 10001 up. A value is null when Type.GetType finds no type of that
	/// name. Without an assembly-qualified name it searches only the calling assembly and mscorlib,
	/// and by default it returns null instead of throwing.
	/// </summary>
	public static Dictionary<int, Type> map;

	/// <summary>
	/// Keys are ids from the first block only, with each value a float that Init seeds.
	/// </summary>
	public static Dictionary<int,float> lastTime;

	
	public static void Init()
	{
		// Because the dictionaries are new on every call, a second Init does not trip Add's
		// duplicate-key check, but it drops every value stored since the previous call.
		map=new Dictionary<int, Type>();

		lastTime=new Dictionary<int, float>();
		lastTime.Add(SyncShotTimeData,0);
		lastTime.Add(SyncCueForceValue,0);
		lastTime.Add(SyncCuePivotAngles,0);
		lastTime.Add(SyncCueSlopeValue,0);
		lastTime.Add(SyncWhiteBallPosition,0);
		lastTime.Add(SyncBallPivotTransAndRadius,0);
		// Seeding order does not follow id order: ReqEnemyUserID (1) goes in after the Sync
		// entries. That has no effect on Dictionary lookups.
		lastTime.Add(ReqEnemyUserID,0);
		lastTime.Add(ReqChangeTurn,0);
		lastTime.Add(SyncAllIsSleeping,0);
		lastTime.Add(SyncBallsBodyParam,0);
		lastTime.Add(SyncShotBall,0);
		lastTime.Add(SyncTriggerEnter,0);
		lastTime.Add(SyncBallAudio,0);
		lastTime.Add(ReqMyServerID,0);
		lastTime.Add(ReqSaveUserInfo,0);
		lastTime.Add(ReqRingsInfo,0);
		lastTime.Add(ReqExitGame,0);
		lastTime.Add(ReqPurchaseProduct,0);
		lastTime.Add(SyncBallPos,0);
		lastTime.Add(SyncInHole,0);
		lastTime.Add(SyncShotCurrTime,0);
		lastTime.Add(ReqBuyCue,0);
		// Seeded with -300, unlike every other entry, which starts at 0.
		lastTime.Add(ReqGetFreeCoins,-300);
		lastTime.Add(ReqChangeCue,0);
		lastTime.Add(ReqReChargeCue,0);
		lastTime.Add(ReqAddTechPoint,0);
		lastTime.Add(ReqSign,0);
		lastTime.Add(ReqGetConditionActivityReward,0);
		lastTime.Add(ReqSelectHole,0);
		lastTime.Add(ReqBindProfile,0);
		lastTime.Add(ReqBuy,0);
		lastTime.Add(ReqOpenBox,0);
		lastTime.Add(ReqChat,0);
		lastTime.Add(ReqGetTurntableReward,0);
		lastTime.Add(ReqReMatch,0);
		lastTime.Add(ReqSetCountry,0);
		lastTime.Add(ReqRankReward,0);
		lastTime.Add(SyncRankToAnother,0);
		lastTime.Add(ReqGetLifeTimeLimitCue,0);
		lastTime.Add(ReqBuyLifeTimeLimitCue,0);
		lastTime.Add(ReqGetActivitySevenSignReward,0);
		lastTime.Add(SyncCreateRoomSuccess,0);

		// ReqUseCash (57) and ReqUseCoins (63) are seeded, but the Req28 ids between them are not.
		lastTime.Add(ReqUseCash,0);

		lastTime.Add(ReqUseCoins,0);


		// Each type is found by the string "Protocol." plus the field's name. Renaming a Protocol
		// class without updating its string here makes that lookup return null.
		map.Add(RltSingleRoomMatchResult	,System.Type.GetType("Protocol.RltSingleRoomMatchResult"	));		
		map.Add(RltEnemyUserID	,System.Type.GetType("Protocol.RltEnemyUserID"	));		
		map.Add(RltShotTimeData	,System.Type.GetType("Protocol.RltShotTimeData"	));		
		map.Add(RltCueForceValue	,System.Type.GetType("Protocol.RltCueForceValue"	));		
		map.Add(RltCuePivotAngle	,System.Type.GetType("Protocol.RltCuePivotAngle"	));		
		map.Add(RltCueSlopeValue	,System.Type.GetType("Protocol.RltCueSlopeValue"	));		
		map.Add(RltWhiteBallPosition	,System.Type.GetType("Protocol.RltWhiteBallPosition"	));		
		map.Add(RltBallPivotTransAndRadius	,System.Type.GetType("Protocol.RltBallPivotTransAndRadius"	));		
		map.Add(RltCurrentPlayerAndTime	,System.Type.GetType("Protocol.RltCurrentPlayerAndTime"	));		
		map.Add(RltAllIsSleeping	,System.Type.GetType("Protocol.RltAllIsSleeping"	));		
		map.Add(RltBallsBodyParam	,System.Type.GetType("Protocol.RltBallsBodyParam"	));		
		map.Add(RltShotBall	,System.Type.GetType("Protocol.RltShotBall"	));		
		map.Add(RltTriggerEnter	,System.Type.GetType("Protocol.RltTriggerEnter"	));		
		map.Add(RltBallAudio	,System.Type.GetType("Protocol.RltBallAudio"	));		
		map.Add(RltMyServerID	,System.Type.GetType("Protocol.RltMyServerID"	));		
		map.Add(RltBallPos	,System.Type.GetType("Protocol.RltBallPos"	));		
		map.Add(RltSingleGameResult	,System.Type.GetType("Protocol.RltSingleGameResult"	));				
		map.Add(RltShotCurrTime	,System.Type.GetType("Protocol.RltShotCurrTime"	));		
		map.Add(RltBuyCue	,System.Type.GetType("Protocol.RltBuyCue"	));		
		map.Add(RltTargetBall	,System.Type.GetType("Protocol.RltTargetBall"	));		
		map.Add(RltLevelUp	,System.Type.GetType("Protocol.RltLevelUp"	));		
		map.Add(RltVipLevelUp	,System.Type.GetType("Protocol.RltVipLevelUp"	));		
		map.Add(RltAllInRoomResult	,System.Type.GetType("Protocol.RltAllInRoomResult"	));				
		map.Add(RltPleasePrepareReConnect	,System.Type.GetType("Protocol.RltPleasePrepareReConnect"	));		
		map.Add(RltGetFreeCoins	,System.Type.GetType("Protocol.RltGetFreeCoins"	));		
		map.Add(RltChangeCue	,System.Type.GetType("Protocol.RltChangeCue"	));		
		map.Add(RltReChargeCueSuccess	,System.Type.GetType("Protocol.RltReChargeCueSuccess"	));		
		map.Add(RltAddTechPointSuccess	,System.Type.GetType("Protocol.RltAddTechPointSuccess"	));		
		map.Add(RltInitialCoinsSuccess	,System.Type.GetType("Protocol.RltInitialCoinsSuccess"	));		
		map.Add(RltAttributeAddition	,System.Type.GetType("Protocol.RltAttributeAddition"	));		
		map.Add(RltShowTeckSkillOnTips	,System.Type.GetType("Protocol.RltShowTeckSkillOnTips"	));		
		map.Add(RltAddCupProgressSuccess	,System.Type.GetType("Protocol.RltAddCupProgressSuccess"	));		
		map.Add(RltOthersAchievements	,System.Type.GetType("Protocol.RltOthersAchievements"	));		
		map.Add(RltAchieveAchievements	,System.Type.GetType("Protocol.RltAchieveAchievements"	));		
		map.Add(RltCurrentPlayerAndTimeSnooker	,System.Type.GetType("Protocol.RltCurrentPlayerAndTimeSnooker"	));		
		map.Add(RltSnookerScore	,System.Type.GetType("Protocol.RltSnookerScore"	));		
		map.Add(RltGotAssets	,System.Type.GetType("Protocol.RltGotAssets"	));		
		map.Add(RltActivityProgressInfo	,System.Type.GetType("Protocol.RltActivityProgressInfo"	));		
		map.Add(RltSelectHole	,System.Type.GetType("Protocol.RltSelectHole"	));		
		map.Add(RltPurchaseProduct	,System.Type.GetType("Protocol.RltPurchaseProduct"	));		
		map.Add(RltDealOrder	,System.Type.GetType("Protocol.RltDealOrder"	));		
		map.Add(RltBindProfile	,System.Type.GetType("Protocol.RltBindProfile"	));		
		map.Add(RltWinABox	,System.Type.GetType("Protocol.RltWinABox"	));		
		map.Add(RltResourceEvent	,System.Type.GetType("Protocol.RltResourceEvent"	));		
		map.Add(RltCustomEvent	,System.Type.GetType("Protocol.RltCustomEvent"	));		
		map.Add(RltGetCoinsOrGems	,System.Type.GetType("Protocol.RltGetCoinsOrGems"	));		
		map.Add(RltGameFinishedResult	,System.Type.GetType("Protocol.RltGameFinishedResult"	));		
		map.Add(RltChat	,System.Type.GetType("Protocol.RltChat"	));		
		map.Add(Rlt7DaysSign	,System.Type.GetType("Protocol.Rlt7DaysSign"	));		
		map.Add(RltGiveShot	,System.Type.GetType("Protocol.RltGiveShot"	));
		map.Add(RltExpChanged	,System.Type.GetType("Protocol.RltExpChanged"	));
		map.Add(RltReMatchingState	,System.Type.GetType("Protocol.RltReMatchingState"	));
		map.Add(RltRankReward	,System.Type.GetType("Protocol.RltRankReward"	));	//领取排行榜奖励，玩家排名发生变化
		map.Add(RltRankToAnother	,System.Type.GetType("Protocol.RltRankToAnother"	));	
		map.Add(RltGetLifeTimeLimitCue	,System.Type.GetType("Protocol.RltGetLifeTimeLimitCue"	));	
		map.Add(RltBuyLifeTimeLimitCue	,System.Type.GetType("Protocol.RltBuyLifeTimeLimitCue"	));	
		map.Add(RltCurrentPlayerAndTimeSide	,System.Type.GetType("Protocol.RltCurrentPlayerAndTimeSide"	));	
		map.Add(RltMatchSuccessAndNeedCreateRoom	,System.Type.GetType("Protocol.RltMatchSuccessAndNeedCreateRoom"	));	
		map.Add(RltCreateRoomSuccess	,System.Type.GetType("Protocol.RltCreateRoomSuccess"	));	

		map.Add(RltUseCash	,System.Type.GetType("Protocol.RltUseCash"	));	


		// The twelve 28-series results, 10061 to 10072, are mapped in the same way as the rest.
		map.Add(Rlt28Call	,System.Type.GetType("Protocol.Rlt28Call"	));	
		map.Add(Rlt28ChangeTurn	,System.Type.GetType("Protocol.Rlt28ChangeTurn"	));	
		map.Add(Rlt28Fold	,System.Type.GetType("Protocol.Rlt28Fold"	));	
		map.Add(Rlt28GoRoomGaming	,System.Type.GetType("Protocol.Rlt28GoRoomGaming"	));	
		map.Add(Rlt28GoRoomStart	,System.Type.GetType("Protocol.Rlt28GoRoomStart"	));	
		map.Add(Rlt28PlayerComeIn	,System.Type.GetType("Protocol.Rlt28PlayerComeIn"	));	
		map.Add(Rlt28PlayerLeave	,System.Type.GetType("Protocol.Rlt28PlayerLeave"	));	
		map.Add(Rlt28Raise	,System.Type.GetType("Protocol.Rlt28Raise"	));	
		map.Add(Rlt28Result	,System.Type.GetType("Protocol.Rlt28Result"	));	
		map.Add(Rlt28ShowScore	,System.Type.GetType("Protocol.Rlt28ShowScore"	));	
		map.Add(Rlt28StartGame	,System.Type.GetType("Protocol.Rlt28StartGame"	));	
		map.Add(Rlt28JoinRoomFaild	,System.Type.GetType("Protocol.Rlt28JoinRoomFaild"	));	

	}
	
}
