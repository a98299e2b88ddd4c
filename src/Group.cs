/*
 * Models one round-robin group of teams. The constructor stores the team array, builds one match
 * for every unordered pair of the first teamsInGroup teams, and picks a random label letter.
 * Sorting reorders the stored team array in place, while the generated matches keep referring to
 * the same team objects.
 */
using System;
using Random = UnityEngine.Random;

[Serializable]
public class Group<T> where T : Team
{
    private readonly char[] _groupChars = {'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H'};
    private readonly Match<T>[] _matches;
    private readonly T[] _teams;

    public Group(T[] teams, int teamsInGroup)
    {
        _teams = teams;
        // _teams must be assigned before this call because match generation reads it.
        _matches = GetGeneratedMatches(teamsInGroup);
        // Random.Range with ints excludes the upper bound, so the index is 0 to 7 (A to H); each
        // group draws independently, so two groups can get the same letter.
        GroupChar = _groupChars[Random.Range(0, _groupChars.Length)];
    }

    public T[] Teams
    {
        get { return _teams; }
    }

    public Match<T>[] Matches
    {
        get { return _matches; }
    }

    public char GroupChar { get; private set; }

    public Match<T>[] GetGeneratedMatches(int teamsInGroup)
    {
        // For 4 teams the size is 4!/2!/2! = 6, filled in the order (0,1), (0,2), (0,3), (1,2),
        // (1,3), (2,3).
        var matches = new Match<T>[GetNumberOfMatchesInGroup(teamsInGroup)];
        var currentMatchNumber = 0;
        for (var i = 0; i < teamsInGroup; i++)
            for (var j = i + 1; j < teamsInGroup; j++)
            {
                matches[currentMatchNumber++] = new Match<T>(_teams[i], _teams[j]);
            }

        return matches;
    }

    public void Sort()
    {
        // Uses the default comparer, so the resulting order comes from how Team compares itself.
        Array.Sort(Teams);
    }

    public Group<T> GetSortedInstance()
    {
        // Sorts in place and returns this same instance, not a copy.
        Sort();
        return this;
    }

    private long GetNumberOfMatchesInGroup(int teamsInGroup)
    {
        // Counts pairs as n!/(n-2)!/2!, using TeamsInMatch as the pair size.
        return MathUtility.Factorial(teamsInGroup)/
               MathUtility.Factorial(teamsInGroup - Match<T>.TeamsInMatch)/
               MathUtility.Factorial(Match<T>.TeamsInMatch);
    }
}
