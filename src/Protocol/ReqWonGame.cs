/*
 * Reports the match result as one boolean on every call, with no throttle or AI check. IsWIn lets
 * callers change the flag after construction.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqWonGame : ReqProtocolBase
	{
        private bool isWin;

        public bool IsWIn
        {
            get { return isWin; }
            set { isWin = value; }
        }

        public ReqWonGame(bool isWin)
		{
           this.isWin = isWin;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
            connection.Send("" + MsgType.ReqWonGame, new object[] { isWin });
		}
	}
}
