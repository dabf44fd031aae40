/// <summary>
/// One ring of a contest room. The contest card declares a list of them but reads no field.
/// </summary>
public class RingConfigure
{
}
