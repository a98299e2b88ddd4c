/// <summary>
/// The cup's fixed rules.
/// </summary>
public static class CupParameters
{
    public const int WinPoints = 3;
    public const int DrawPoints = 1;
    public const int TeamsInGroup = 4;
    public const int PlayOffStages = 4;
}
