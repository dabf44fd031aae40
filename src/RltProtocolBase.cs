using UnityEngine;

/// <summary>
/// 服务器到客户端
/// </summary>
public abstract class RltProtocolBase
{
	/// <summary>
	/// Runs on the client once a server result has been filled in.
	/// </summary>
	public abstract void handler();

}
