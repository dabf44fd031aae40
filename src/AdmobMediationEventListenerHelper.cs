/// <summary>
/// Hears how the mediated ad networks' fetches end, and keeps the outcome of the last one.
/// </summary>
public class AdmobMediationEventListenerHelper
{
    private static AdmobMediationEventListenerHelper _instance;
    public static AdmobMediationEventListenerHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdmobMediationEventListenerHelper();
            }
            return _instance;
        }
    }

    public int Succeeded;
    public int Failed;
    public int LastErrorCode;

    public void OnAdFetchSucceeded()
    {
        Succeeded++;
    }

    public void OnAdFetchFailed(int errorCode)
    {
        Failed++;
        LastErrorCode = errorCode;
    }
}
