/// <summary>
/// The device side of notifications and of other apps: tells whether an app is installed on the
/// device.
/// </summary>
public class NotificationPushHelper
{
    private static NotificationPushHelper _instance;
    public static NotificationPushHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NotificationPushHelper();
            }
            return _instance;
        }
    }

    public bool PackageInstalled(string packageName)
    {
        return Device.Packages.Installed.Contains(packageName);
    }
}
