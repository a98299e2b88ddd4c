using System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;

/// <summary>
/// A team taking part in a cup, with its standings. Teams compare best first: more points, then
/// more wins, then the higher level.
/// </summary>
[Serializable]
public class Team : IComparable<Team>
{
    /// <summary>
    /// Ranking points that make one level, so a ranking of 1250 gives level 2.
    /// </summary>
    private const int RankingPerLevel = 500;

    public Team(TeamsRankings teamsRankings)
    {
        TeamId = teamsRankings.TeamId;
        Name = teamsRankings.Name;
        ShortName = teamsRankings.ShortName;
        Level = teamsRankings.Ranking / RankingPerLevel;
    }

    public int TeamId { get; private set; }

    public string Name { get; private set; }

    public string ShortName { get; private set; }

    public int Level { get; private set; }

    public int Points { get; set; }

    public int Matches { get; set; }

    public int Won { get; set; }

    public int Lose { get; set; }

    public int Draw { get; set; }

    public int CompareTo(Team other)
    {
        if (other.Points != Points)
            return other.Points - Points;
        if (other.Won != Won)
            return other.Won - Won;
        return other.Level - Level;
    }
}
