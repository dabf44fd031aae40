/// <summary>
/// The kinds of warning dialog, given as a WarnningStruct's size; ChangeDialog is the dialog
/// that confirms a change. WarnningStruct keeps no size, so the kind shows nothing different.
/// </summary>
public static class warningType
{
    public const int ChangeDialog = 1;
}
