/*
 * Handles the server's reply to spending cash for a GoldAndDiamondChange entry, chosen by Index.
 * On a failed reply nothing happens.
 */
using System;
using SimpleJson;
using UnityEngine;

namespace Protocol
{
	public class RltUseCash : RltProtocolBase
	{
		private bool isSuccess;
		private int index;
		public bool IsSuccess {
			get {
				return isSuccess;
			}
			set {
				isSuccess = value;
			}
		}

		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		public override void handler ()
		{
			if(!IsSuccess){
				return;
			}
			// If the entry holds a pending request, that request is sent again as a cue recharge
			// or cue purchase, depending on its runtime type. Sound 11 plays for any non-null
			// request, including types not matched here.
			if(UIManager.Instance.GoldAndDiamondChange[index].Req != null){
				if(UIManager.Instance.GoldAndDiamondChange[index].Req is ReqReChargeCue){
					PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqReChargeCue((UIManager.Instance.GoldAndDiamondChange[index].Req as ReqReChargeCue).cueIndex);
				}
				else if(UIManager.Instance.GoldAndDiamondChange[index].Req is ReqBuyCue){
					PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue((UIManager.Instance.GoldAndDiamondChange[index].Req as ReqBuyCue).id);
				}
				AudioManager.Instance.PlaySound(11);
			}
			else if (UIManager.Instance.ContainsUI (UIManager.Instance.GoldAndDiamondChange [index].UIName)) {
				// With no pending request, the only follow-up action is entering the current
				// single room through the first contest button of MainSingleMatch3DUI, and only
				// when that UI is open.
				if(UIManager.Instance.GoldAndDiamondChange [index].UIName == "MainSingleMatch3DUI"){
					(UIManager.Instance.GetUI (UIManager.Instance.GoldAndDiamondChange [index].UIName) as MainSingleMatch3DUI).contestButtonCoponentUI [0].EnterRoom (NewGameManager.Instance.SingleRoomIndex);
				}
			}
		}
	}
}
