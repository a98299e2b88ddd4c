/*
 * Builds the matches of one knockout round from an array of teams. The constructor optionally
 * shuffles the teams, then pairs them in order into matches, which are stored in a publicly
 * settable Matches property.
 */
using System;
using Random = UnityEngine.Random;

[Serializable]
public class PlayOffStage<T> where T : Team
{
    private readonly T[] _teams;
    private readonly bool _generateRandomMatches;

    public PlayOffStage(T[] teams, bool useRandomMode)
    {
        _teams = teams;
        _generateRandomMatches = useRandomMode;
        Matches = GetGeneratedMatches();
    }

    public Match<T>[] Matches { get; set; }

    private Match<T>[] GetGeneratedMatches()
    {
        return CreateMatches(_generateRandomMatches ? GetShuffledTeams() : _teams);
    }

    /// <summary>
    /// Pairs neighbours: 8 teams give 4 matches, 0 vs 1, 2 vs 3, 4 vs 5 and 6 vs 7, with the lower
    /// index as home. Integer division means an odd count leaves the last team without a match.
    /// </summary>
    private static Match<T>[] CreateMatches(T[] teams)
    {
        var result = new Match<T>[teams.Length/Match<T>.TeamsInMatch];
        for (var i = 0; i < teams.Length/Match<T>.TeamsInMatch; i++)
        {
            result[i] = new Match<T>(teams[i*Match<T>.TeamsInMatch], teams[i*Match<T>.TeamsInMatch + 1]);
        }
        return result;
    }

    private T[] GetShuffledTeams()
    {
        // Each call creates a new System.Random, so every stage built in random mode gets its own
        // shuffle.
        return new System.Random().Shuffle(_teams);
    }
}
