using Assets.Content.Scripts.Core.UI.Screens.Cup;

/// <summary>
/// What a cup is: its size, price and reward, the last result and whether it is unlocked.
/// </summary>
public class CupFeatures : CompetitionFeatures
{
    public TournamentType TournamentType { get; set; }

    public int TeamsInGroupCount { get; set; }

    public int PlayOffStagesCount { get; set; }

    public int PriceToUnlock { get; set; }

    public TournamentResult LasTournamentResult { get; set; } = TournamentResult.None;

    public bool IsUnlocked { get; set; }
}
