/*
 * Keeps one PlayerIO room connection of type "MyRoom" open for the signed-in player, turns its
 * incoming messages into protocol objects and runs their handlers, and drives the reconnect or
 * logout flow when that connection drops. CreateDataBaseConnection creates the room and joins it.
 * The connection's message callback only queues, and Update drains the queue each frame. A drop
 * reaches HandleRoomDisconnect, which either starts WaitForReconnect or, when IWantToDisconnect is
 * set, shuts down the server session and loads the "GameStart" scene. The public
 * handleRoomDisconnectRunning flag is also read and written by the room session managers, so only
 * one disconnect flow runs at a time.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using PlayerIOClient;
using System.Collections.Generic;
using System.Reflection;
using Protocol;
public class PlayerIODataBaseServerSessionManager : MonoBehaviour
{
	public ClientMyRoom MyRoom = new ClientMyRoom();
	/// <summary>
	/// Messages received from the connection wait here until Update decodes them; the connection
	/// callback does nothing but enqueue.
	/// </summary>
	Queue<PlayerIOClient.Message> msgQueue = new Queue<PlayerIOClient.Message>();
	/// <summary>
	/// Scratch fields shared by every pass of Update; between frames they only hold the last
	/// decoded message's values.
	/// </summary>
	Message tmpMsg;
	uint tmpI;
	object tmpObj;
	Type tmpType;
	PropertyInfo[] tmpPropertys;
	string tmpRoomType;
	int tmpMsgType;
	WaitForSeconds waitP2 = new WaitForSeconds(2f);
	/// <summary>
	/// When true, the next disconnect counts as intended, and HandleRoomDisconnect goes back to
	/// "GameStart" instead of reconnecting; a successful join clears it again.
	/// </summary>
	public bool IWantToDisconnect;
	/// <summary>
	/// Set by the first Awake only; later instances never replace it.
	/// </summary>
	public static PlayerIODataBaseServerSessionManager Instance = null;
	public bool Connected { get { if (connection == null) return false; return connection.Connected; } }
	PlayerIOClient.Connection connection;
	float lastConnectedTime;
	/// <summary>
	/// Guard set while a disconnect flow runs; PlayerIORoomSessionManager also sets and clears it.
	/// Every path that finishes or abandons a reconnect must clear it, or later drops are ignored.
	/// </summary>
	public bool handleRoomDisconnectRunning;
	/// <summary>
	/// Time.time when the last unintended drop began; WaitForReconnect compares against it to
	/// decide whether an AI game is resumed.
	/// </summary>
	float pauseLastTime;
	/// <summary>
	/// Only the first instance registers itself and resets the flags; later ones return at once.
	/// </summary>
	void Awake()
	{
		if (Instance != null)
			return;
		IWantToDisconnect = false;
		Instance = this;
		handleRoomDisconnectRunning = false;
	}
	void OnDestroy()
	{
		if (connection != null)
			connection.Disconnect();
	}
	public void SendMsg(ReqProtocolBase req)
	{
		req.SendMsg(connection);
	}
	/// <summary>
	/// Creates a new visible "MyRoom" room with no room data, then joins it by the returned id;
	/// failures in either step go to RoomConnectError. OnSuccess is kept in callEvent so
	/// WaitForLogin can call it again on a retry, and IWantToDisconnect is cleared only after
	/// OnSuccess has run.
	/// </summary>
	public void CreateDataBaseConnection(PlayerIOClient.Callback OnSuccess)
	{
		callEvent = OnSuccess;
		tmpRoomType = "MyRoom";

		DataManager.Instance.Client.Multiplayer.CreateRoom(null, tmpRoomType, true, null, roomID =>
		{
			DataManager.Instance.Client.Multiplayer.JoinRoom(roomID, null, connection =>
			{
				// Message and drop handlers are attached only once the join has succeeded.
				this.connection = connection;
				this.connection.OnMessage += HandleRoomMessage;
				this.connection.OnDisconnect += HandleRoomDisconnect;
				OnSuccess();
				IWantToDisconnect = false;
			}, RoomConnectError);

		}, RoomConnectError);
	}
	Callback callEvent;
	/// <summary>
	/// Retry used by the warning's confirm button after a failed join. It copies callEvent first
	/// because CreateDataBaseConnection overwrites callEvent with the wrapper below. The wrapper
	/// runs the original callback, removes the Loading UI and clears IsDisconnect. Without a
	/// PlayerIO client it falls back to CompleteDisconnected.
	/// </summary>
	void WaitForLogin()
	{
		if (DataManager.Instance.Client == null)
		{
			CompleteDisconnected();
			return;
		}
		PlayerIOClient.Callback tempCallBack = callEvent;
		CreateDataBaseConnection(() =>
		{
			tempCallBack();
			if (UIManager.Instance.ContainsUI("Loading"))
				UIManager.Instance.DestroyUI("Loading");
			NewGameManager.Instance.IsDisconnect = false;
		});
	}
	/// <summary>
	/// Handles failure to create or join "MyRoom". Before login is complete it shows the login
	/// failure screen. Once logged in, it queues a warning: confirm retries through WaitForLogin,
	/// and close resets the stored login channel and forces an intended disconnect.
	/// </summary>
	void RoomConnectError(PlayerIOError error)
	{
		AnalyticsManager.Instance.CustomEvent("error", "connect", "myroom", 1);
		if (UIManager.Instance.ContainsUI("Loading"))
			UIManager.Instance.DestroyUI("Loading");
		NewGameManager.Instance.IsDisconnect = false;
		if(DataManager.Instance.LoginState != LoginType.IN)
		{
			if (UIManager.Instance.ContainsUI("LoginUI"))
				(UIManager.Instance.GetUI("LoginUI") as LoginUI).HideBtn();
			UIManager.Instance.CreateUI("LoginFailedUI");
			(UIManager.Instance.GetUI("LoginFailedUI") as LoginFailedUI).Init(JsonManager.Instance.languageConfigure[490], JsonManager.Instance.languageConfigure[503]);
		}
		else
		{
			WarnningStruct warningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[503], () =>
			{
				WaitForLogin();
				UIManager.Instance.Hide("WarnningUI");
				NewGameManager.Instance.IsDisconnect = true;
				if (!SceneManager.GetActiveScene().name.Equals("PhysicsTest") && !SceneManager.GetActiveScene().name.Equals("Snooker"))
				{
					UIManager.Instance.CreateUI("Loading");
					(UIManager.Instance.GetUI("Loading") as DataLoading).SetLoadingString(JsonManager.Instance.languageConfigure[513]);
				}
				AnalyticsManager.Instance.CustomEvent("number", "disconnect_ok", "all", 1);
			}, () =>
			{
				UIManager.Instance.Hide("WarnningUI");
				// Each listed login channel is reset to None; only the GameCenter channel also
				// logs out of its SDK.
				if (PlayerPrefs.GetInt("loginChannel") == (int)LoginChannelType.GuestChannel)
				{
					PlayerPrefs.SetInt("loginChannel", (int)LoginChannelType.None);
				}
				else if (PlayerPrefs.GetInt("loginChannel") == (int)LoginChannelType.FaceBookChannel)
				{
					PlayerPrefs.SetInt("loginChannel", (int)LoginChannelType.None);
				}
				else if (PlayerPrefs.GetInt("loginChannel") == (int)LoginChannelType.GameCenterChannel)
				{
					GoogleAndAppStroeSDKBinding.LogOut();
					PlayerPrefs.SetInt("loginChannel", (int)LoginChannelType.None);
				}
				else if (PlayerPrefs.GetInt("loginChannel") == (int)LoginChannelType.ExternalChannel)
				{
					PlayerPrefs.SetInt("loginChannel", (int)LoginChannelType.None);
				}
				IWantToDisconnect = true;
				// The guard is cleared first so that the HandleRoomDisconnect call below is not
				// skipped by it.
				handleRoomDisconnectRunning = false;
				NewGameManager.Instance.GamePause = false;
				HandleRoomDisconnect(null, null);
				AnalyticsManager.Instance.CustomEvent("number", "disconnect_X", "all", 1);
			});
			WarnningUI.AddWarnning(warningStruct);
		}
		LogHelper.Instance.Log("Error Joining Room: " + error.ToString());
	}
	void HandleRoomMessage(object sender, PlayerIOClient.Message m)
	{
		msgQueue.Enqueue(m);
	}
	/// <summary>
	/// For each queued message, the numeric Type string picks a protocol type from MsgType.map.
	/// RltOthersAchievements builds itself from the message. Any other type is created empty and
	/// its public properties are set by position, property i from message value i; a type with
	/// properties A then B gets m[0] into A and m[1] into B. The result's handler then runs.
	/// </summary>
	void Update()
	{
		while (msgQueue.Count > 0)
		{
			tmpMsg = msgQueue.Dequeue();
			tmpMsgType = int.Parse(tmpMsg.Type);
			tmpType = MsgType.map[tmpMsgType];
			if (tmpMsgType == MsgType.RltOthersAchievements)
				tmpObj = new RltOthersAchievements(tmpMsg);
			else
			{
				tmpObj = Activator.CreateInstance(tmpType);
				tmpPropertys = tmpType.GetProperties();
				for (tmpI = 0; tmpI < tmpPropertys.Length; tmpI++)
					tmpType.InvokeMember(tmpPropertys[tmpI].Name, BindingFlags.SetProperty, null, tmpObj, new object[] { tmpMsg[tmpI] });
			}
			(tmpObj as RltProtocolBase).handler();
		}
	}

	/// <summary>
	/// Used when no PlayerIO client exists and reconnecting is impossible. Both buttons of the
	/// warning clear the guard, set IWantToDisconnect and call HandleRoomDisconnect, so either
	/// choice ends in the "GameStart" scene.
	/// </summary>
	public void CompleteDisconnected()
	{
		if (UIManager.Instance.ContainsUI("Loading"))
			UIManager.Instance.DestroyUI("Loading");
		NewGameManager.Instance.IsDisconnect = false;

		WarnningStruct warningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[679], () =>
		{
			handleRoomDisconnectRunning = false;
			NewGameManager.Instance.GamePause = false;
			IWantToDisconnect = true;
			HandleRoomDisconnect(null, null);
			UIManager.Instance.Hide("WarnningUI");
			AnalyticsManager.Instance.CustomEvent("number", "disconnect_ok", "all", 1);
		}, () =>
		{
			handleRoomDisconnectRunning = false;
			NewGameManager.Instance.GamePause = false;
			IWantToDisconnect = true;
			HandleRoomDisconnect(null, null);
			AnalyticsManager.Instance.CustomEvent("number", "disconnect_X", "all", 1);
		});
		WarnningUI.AddWarnning(warningStruct);
	}


	/// <summary>
	/// Rejoins "MyRoom", then chooses how to resume from the scene and game type. Outside the game
	/// scenes, or in tutorial mode, it only unpauses. An AI game paused more than 60 seconds
	/// reloads "GameStart": a drop at Time.time 100 rejoined at 170 gives 70 &gt; 60. A shorter
	/// pause in an unfinished online AI game resends the AI start and reconnect requests. Against a
	/// human it hands off to PlayerIORoomSessionManager.ReConnect, which clears the pause and the
	/// guard itself.
	/// </summary>
	void WaitForReconnect()
	{
		if (DataManager.Instance.Client == null)
		{
			CompleteDisconnected();
			return;
		}
		CreateDataBaseConnection(() =>
		{
			if (SceneManager.GetActiveScene().name.Equals("PhysicsTest") ||
				SceneManager.GetActiveScene().name.Equals("Snooker") ||
				SceneManager.GetActiveScene().name.Equals("SideScene"))
			{
				if (DataManager.Instance.GameType != GameType.TutorialMode)
				{
					if (NewGameManager.Instance.PlayWithAI)
					{
						if (Time.time - pauseLastTime > 60f)
						{
							GameScenesManager.Instance.LoadScene("GameStart", () =>
							{

							});
						}
						else if (((DataManager.Instance.GameType == GameType.SingleOnline8Ball) && !ClientServer.Instance.Finished) ||
							((DataManager.Instance.GameType == GameType.SingleOnlineSnooker) && !SnookerClientServer.Instance.Finished) ||
							((DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) && !SideClientServer.Instance.Finished))
						{
							// The start request's flag is true for snooker; the reconnect request
							// carries the IsAI result of whichever client server matches the
							// current game type.
							SendMsg(new ReqPlayWithAIStart(ClientServer.Instance.RoomID, (DataManager.Instance.GameType == GameType.SingleOnlineSnooker)));
							SendMsg(new ReqReconnectPlayWithAI(((DataManager.Instance.GameType == GameType.SingleOnline8Ball) && ClientServer.Instance.IsAI()) || ((DataManager.Instance.GameType == GameType.SingleOnlineSnooker) && SnookerClientServer.Instance.IsAI()) || ((DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) && SideClientServer.Instance.IsAI())));
						}
						NewGameManager.Instance.GamePause = false;
						handleRoomDisconnectRunning = false;
					}
					else
					{
						PlayerIORoomSessionManager.Instance.ReConnect();
					}
				}
				else
				{
					NewGameManager.Instance.GamePause = false;
					handleRoomDisconnectRunning = false;
				}
			}
			else
			{
				NewGameManager.Instance.GamePause = false;
				handleRoomDisconnectRunning = false;
			}
			if (UIManager.Instance.ContainsUI("Loading"))
				UIManager.Instance.DestroyUI("Loading");
			NewGameManager.Instance.IsDisconnect = false;
		});
	}

	/// <summary>
	/// Entered from the connection's OnDisconnect event and directly with null arguments; the guard
	/// turns repeated calls into no-ops until a flow clears it. On an unintended drop it records
	/// the pause time, pauses the game, shows Loading outside the "PhysicsTest" and "Snooker"
	/// scenes, and starts reconnecting. On an intended drop it disconnects the server session,
	/// clears the guard, loads "GameStart" and shows the default main background.
	/// </summary>
	void HandleRoomDisconnect(object sender, string msg)
	{
		if (handleRoomDisconnectRunning)
			return;
		handleRoomDisconnectRunning = true;

		if (!IWantToDisconnect)
		{
			if (!string.IsNullOrEmpty(msg))
				AnalyticsManager.Instance.CustomEvent("error", "disconnect", msg, 1);
			pauseLastTime = Time.time;
			NewGameManager.Instance.GamePause = true;
			NewGameManager.Instance.IsDisconnect = true;
			if (!SceneManager.GetActiveScene().name.Equals("PhysicsTest") && !SceneManager.GetActiveScene().name.Equals("Snooker"))
			{
				UIManager.Instance.CreateUI("Loading");
				(UIManager.Instance.GetUI("Loading") as DataLoading).SetLoadingString(JsonManager.Instance.languageConfigure[513]);
			}

			WaitForReconnect();
		}
		else
		{
			PlayerIOServerSessionManager.Instance.Disconnect();
			handleRoomDisconnectRunning = false;
			GameScenesManager.Instance.LoadScene("GameStart", () =>
			{
				if(UIManager.Instance.ContainsUI("MainBG"))
					(UIManager.Instance.GetUI("MainBG") as MainBG).ShowDefalutBG();
			});
		}
	}

	/// <summary>
	/// IWantToDisconnect is set before disconnecting so that the drop handler takes the intended
	/// branch; with no live connection, HandleRoomDisconnect is called directly instead.
	/// </summary>
	public void Disconnect()
	{
		if (connection != null && connection.Connected)
		{
			IWantToDisconnect = true;
			connection.Disconnect();
		}
		else
		{
			IWantToDisconnect = true;
			HandleRoomDisconnect(null, null);
		}
	}
}
