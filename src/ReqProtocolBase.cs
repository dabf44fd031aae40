using UnityEngine;
using PlayerIOClient;
/// <summary>
/// 网络协议 客户端->服务器 
/// </summary>
public abstract class ReqProtocolBase
{
	/// <summary>
	/// Each request writes its own message type and arguments; many skip sending during a cooldown
	/// or when playing against the AI.
	/// </summary>
	public abstract void SendMsg(PlayerIOClient.Connection connection);


}
