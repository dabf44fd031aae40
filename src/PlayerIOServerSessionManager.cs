/*
 * Singleton MonoBehaviour that forwards login, registration and reconnect calls to one
 * PlayerIOConnector, adding the inspector-set GameID, ConnectionID, IP and Port. Credentials
 * passed to the email, register and register-and-login paths are cached so that Reconnect can
 * reuse them. The State property reports the connector's state.
 */
using System.Security.Cryptography;
using PlayerIOClient;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerIOServerSessionManager : MonoBehaviour {
	public static PlayerIOServerSessionManager Instance = null;
	public string GameID;
	public string ConnectionID;
	public string IP;
	public int Port;

	string uid;
	string psw;
	private  PlayerIOConnector connector;

	private void Awake()
	{
		// Only the first instance to wake becomes Instance and runs the initialization.
		if (Instance != null) {
			return;
		}
		Instance = this;
		MsgType.Init ();
		connector = new PlayerIOConnector ();
	}
			
	public void Connect(string uid,string psw)
	{
			
		// Unlike the other entry points, this one doesn't cache credentials, so Reconnect reuses
		// whatever an earlier call stored.
		connector.Connect (uid, psw, GameID, ConnectionID, IP, Port);
	}

	public void ConnectWithEmail(string email,string psw)
	{
		uid = email;
		this.psw = psw;
		connector.ConnectWithEmail (email, psw, GameID, ConnectionID, IP, Port);
	}

	public void Register(string uid,string psw,string email)
	{
		this.uid = email;
		this.psw = psw;
		connector.Register (uid, psw, email, GameID, ConnectionID, IP, Port);
	}

	public void RegisterAndLogin(string uid,string psw)
	{
		this.uid = uid;
		this.psw = psw;
		// This path always uses the fixed connection id "newfb" rather than ConnectionID.
		connector.RegisterAndLogin (uid, psw, GameID, "newfb", IP, Port);
	}

	public void Disconnect()
	{
		if (connector != null) {
			connector.Disconnect ();
		}
		DataManager.Instance.LoginState = LoginType.OUT;
	}

	public void Reconnect()
	{
		// The client is cleared and the state is forced to DISCONNECT before reconnecting.
		// LoginChannel 0 takes the email path; any other value takes register-and-login.
		DataManager.Instance.Client = null;
		connector.State = ConnectState.DISCONNECT;
		if (DataManager.Instance.LoginChannel == 0) {
			
			connector.ConnectWithEmail (uid,psw, GameID, ConnectionID, IP, Port);

		} else {
			connector.RegisterAndLogin (uid, psw, GameID, "newfb", IP, Port);
		}
	
	}



	public ConnectState State
	{
		get{ return	connector.State;}
	}

}
