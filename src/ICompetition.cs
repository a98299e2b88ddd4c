/// <summary>
/// Exposes the user's team, their current match and the cup statistics, and deletes the
/// competition.
/// </summary>
public interface ICompetition
{
    Team UserTeam { get; }

    Match<Team> CurrentUserMatch { get; }

    CompetitionStatistics Statistics { get; }

    void DeleteCompetition();
}
