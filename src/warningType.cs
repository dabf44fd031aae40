/// <summary>
/// Kinds of warning dialog, passed as WarnningStruct's size.
/// </summary>
public static class warningType
{
    public const int ChangeDialog = 2;
}
