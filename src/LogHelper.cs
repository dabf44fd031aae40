using UnityEngine;

/// <summary>
/// Writes the game's trace lines to the log.
/// </summary>
public class LogHelper
{
    private static LogHelper _instance;
    public static LogHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LogHelper();
            }
            return _instance;
        }
    }

    public void Log(string message)
    {
        Debug.Log(message);
    }
}
