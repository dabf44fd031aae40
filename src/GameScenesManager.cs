using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes in the background behind the loading screen, which lets the new scene in once
/// the load is ready, and starts the offline matches against the AI.
/// </summary>
public class GameScenesManager
{
    private static GameScenesManager _instance;
    public static GameScenesManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameScenesManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The load in progress; the loading screen clears it when it lets the scene in.
    /// </summary>
    public AsyncOperation asyncOpera;

    public void LoadScene(string sceneName, Action callback)
    {
        asyncOpera = SceneManager.LoadSceneAsync(sceneName);
        asyncOpera.allowSceneActivation = false;
        UIManager.Instance.CreateUI("LoadingUI");
        (UIManager.Instance.GetUI("LoadingUI") as LoadingUI).SetCallBack(() =>
        {
            UIManager.Instance.DestroyUI("LoadingUI");
            if (callback != null)
            {
                callback();
            }
        });
    }

    public void Start8BallOffLineMode()
    {
        DataManager.Instance.GameType = GameType.Offline8Ball;
        LoadScene("PhysicsTest", null);
    }

    /// <summary>
    /// Nine ball is played on the side pocket table.
    /// </summary>
    public void Start9BallOffLineMode()
    {
        DataManager.Instance.GameType = GameType.OffLineSidePocket;
        LoadScene("SideScene", null);
    }

    public void StartSnookerOffLineMode(bool withLoading)
    {
        DataManager.Instance.GameType = GameType.OfflineSnooker;
        LoadScene("Snooker", null);
    }
}
