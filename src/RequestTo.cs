/// <summary>
/// The answer to an app request sent: the request's id and the ids it went to, joined by commas.
/// </summary>
public class RequestTo
{
    public string request;
    public string to;
}
