using System.Collections.Generic;

/// <summary>
/// The cups on offer. Unlocking is not part of these scripts, so the larger cup stays locked.
/// </summary>
public static class TournamentsStorage
{
    public static readonly List<CupFeatures> CupFeaturesList = new List<CupFeatures>
    {
        new CupFeatures
        {
            TournamentType = TournamentType.Small, TeamsInGroupCount = CupParameters.TeamsInGroup,
            PlayOffStagesCount = 3, PriceToUnlock = 0, Reward = 500, IsUnlocked = true
        },
        new CupFeatures
        {
            TournamentType = TournamentType.Large, TeamsInGroupCount = CupParameters.TeamsInGroup,
            PlayOffStagesCount = CupParameters.PlayOffStages, PriceToUnlock = 1000, Reward = 1500
        }
    };
}
