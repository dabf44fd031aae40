/*
 * Serializable holder for one login uid; it doesn't derive from ReqProtocolBase.
 */
using System;
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;


namespace Protocol{

	[Serializable]
	public class ReqLogin
	{
		public string uid;


		public ReqLogin(string  id)
		{
			uid = id;

		}
	}
}
