/// <summary>
/// Where a connection to a server stands: not connected, logging in, connected, or dropped and
/// waiting to be made again.
/// </summary>
public enum ConnectState
{
    DISCONNECTED,
    CONNECTING,
    CONNECTED,
    DISCONNECT,
}
