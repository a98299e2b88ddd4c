using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

/// <summary>
/// A cup: round-robin groups whose two best teams go on to a knockout play-off, stage by stage,
/// until the final. Only one cup runs at a time; it is the current competition.
/// </summary>
public class Cup : ICompetition
{
    private const int QualifiersPerGroup = 2;

    private readonly List<Group<Team>> _groups = new List<Group<Team>>();
    private readonly List<PlayOffStage<Team>> _playOffStages = new List<PlayOffStage<Team>>();
    private int _playedGroupRounds;

    /// <summary>
    /// Draws the user's team and random others from the teams list into the groups, and makes this
    /// cup the current one.
    /// </summary>
    public Cup(CupFeatures cupFeatures, IList<TeamsRankings> teamsList, int userTeamId)
    {
        CupFeatures = cupFeatures;
        Statistics = new CompetitionStatistics();
        var teamsInGroup = cupFeatures.TeamsInGroupCount;
        var groupsCount = (1 << cupFeatures.PlayOffStagesCount) / QualifiersPerGroup;
        var random = new System.Random(UnityEngine.Random.Range(0, int.MaxValue));

        var userTeamRankings = teamsList.FirstOrDefault(v => v.TeamId == userTeamId) ?? teamsList[0];
        UserTeam = new Team(userTeamRankings);
        var otherTeams = random.Shuffle(teamsList.Where(v => v != userTeamRankings).ToArray())
            .Take(groupsCount * teamsInGroup - 1)
            .Select(v => new Team(v));
        var teams = random.Shuffle(otherTeams.Prepend(UserTeam).ToArray());
        for (var i = 0; i < groupsCount; i++)
        {
            _groups.Add(new Group<Team>(teams.Skip(i * teamsInGroup).Take(teamsInGroup).ToArray(), teamsInGroup));
        }

        Instance = this;
    }

    public static Cup Instance { get; private set; }

    public CupFeatures CupFeatures { get; private set; }

    public Team UserTeam { get; private set; }

    public CompetitionStatistics Statistics { get; private set; }

    public Group<Team> UserTeamGroup
    {
        get { return _groups.First(v => v.Teams.Contains(UserTeam)); }
    }

    public Match<Team>[] UserGroupMatches
    {
        get { return UserTeamGroup.Matches; }
    }

    public List<PlayOffStage<Team>> PlayOffStages
    {
        get { return _playOffStages; }
    }

    public bool InPlayOff
    {
        get { return _playOffStages.Count > 0; }
    }

    /// <summary>
    /// The group round to play, counting from 0; it stays on the last round once all are played.
    /// </summary>
    public int CurrentGroupMatchNumber
    {
        get { return Math.Min(_playedGroupRounds, GroupRoundsCount - 1); }
    }

    public bool GroupStageIsCompleted
    {
        get { return _playedGroupRounds == GroupRoundsCount; }
    }

    public int CurrentPlayOffStage
    {
        get { return Math.Max(0, _playOffStages.Count - 1); }
    }

    public bool NextMatchIsFinal
    {
        get { return InPlayOff && CurrentPlayOffStage == CupFeatures.PlayOffStagesCount - 1; }
    }

    public Match<Team> CurrentUserMatch
    {
        get
        {
            var matches = InPlayOff
                ? _playOffStages[CurrentPlayOffStage].Matches
                : GetGroupRound(UserTeamGroup, CurrentGroupMatchNumber);
            return matches.FirstOrDefault(IsUserMatch);
        }
    }

    public string CurrentStageInfo
    {
        get
        {
            if (!InPlayOff)
                return $"GROUP {UserTeamGroup.GroupChar} / MATCH {CurrentGroupMatchNumber + 1}";
            return NextMatchIsFinal ? "FINAL" : $"PLAY OFF 1/{Mathf.Pow(2, 3 - CurrentPlayOffStage)}";
        }
    }

    public bool UserIsQualified
    {
        get { return UserTeamGroup.GetSortedInstance().Teams.Take(QualifiersPerGroup).Contains(UserTeam); }
    }

    public bool UserWonCurrentStage
    {
        get { return GetWinner(CurrentUserMatch) == UserTeam; }
    }

    /// <summary>
    /// Records the user's played match and the user's statistics, then simulates the other matches
    /// of the same round or stage.
    /// </summary>
    public void CompleteUserMatch(MatchStatistics matchStatistics)
    {
        var userMatch = CurrentUserMatch;
        var result = matchStatistics.HomeGoals > matchStatistics.GuestGoals
            ? MatchResult.Won
            : matchStatistics.HomeGoals < matchStatistics.GuestGoals ? MatchResult.Lose : MatchResult.Draw;
        userMatch.SimulateMatch(result, matchStatistics.HomeGoals, matchStatistics.GuestGoals);
        CountUserStatistics(matchStatistics, userMatch.HomeTeam == UserTeam);

        if (InPlayOff)
        {
            foreach (var match in _playOffStages[CurrentPlayOffStage].Matches.Where(v => v != userMatch))
                match.SimulateMatch(true);
            return;
        }

        foreach (var match in _groups.SelectMany(v => GetGroupRound(v, _playedGroupRounds)).Where(v => v != userMatch))
            match.SimulateMatch();
        _playedGroupRounds++;
        _groups.ForEach(v => v.Sort());
    }

    /// <summary>
    /// Pairs the two best of every group at random into the first play-off stage.
    /// </summary>
    public void StartPlayOff()
    {
        var qualifiers = _groups.SelectMany(v => v.GetSortedInstance().Teams.Take(QualifiersPerGroup)).ToArray();
        _playOffStages.Add(new PlayOffStage<Team>(qualifiers, true));
    }

    /// <summary>
    /// The winners of the current stage meet in order in the next one.
    /// </summary>
    public void StartNextPlayOffStage()
    {
        var winners = _playOffStages[CurrentPlayOffStage].Matches.Select(GetWinner).ToArray();
        _playOffStages.Add(new PlayOffStage<Team>(winners, false));
    }

    public void DeleteCompetition()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// A drawn play-off match goes to the home team.
    /// </summary>
    private static Team GetWinner(Match<Team> match)
    {
        return match.Result == MatchResult.Lose ? match.GuestTeam : match.HomeTeam;
    }

    /// <summary>
    /// With four teams, round r pairs match r with the match r from the end (0-1 and 2-3, then 0-2
    /// and 1-3, then 0-3 and 1-2), so every team plays once a round.
    /// </summary>
    private static Match<Team>[] GetGroupRound(Group<Team> group, int round)
    {
        return new[] { group.Matches[round], group.Matches[group.Matches.Length - 1 - round] };
    }

    private int GroupRoundsCount
    {
        get { return CupFeatures.TeamsInGroupCount - 1; }
    }

    private bool IsUserMatch(Match<Team> match)
    {
        return match.HomeTeam == UserTeam || match.GuestTeam == UserTeam;
    }

    private void CountUserStatistics(MatchStatistics matchStatistics, bool userIsHome)
    {
        Statistics.Matches += 1;
        Statistics.Shots += userIsHome ? matchStatistics.HomeShots : matchStatistics.GuestShots;
        Statistics.Goals += userIsHome ? matchStatistics.HomeGoals : matchStatistics.GuestGoals;
        Statistics.Missed += userIsHome ? matchStatistics.HomeMisses : matchStatistics.GuestMisses;
    }
}
