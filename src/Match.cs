/*
 * Represents one match between two teams and produces its outcome. A simulation first settles
 * Result, from the teams' levels or from the caller, then updates both teams' points and win, draw
 * or loss counts, then sets the scores. The stat updates write to the shared team objects, so
 * every simulation of a match counts again in the teams' totals. Scores come from Unity's random
 * generator and are made to agree with Result.
 */
using System;
using Random = UnityEngine.Random;

[Serializable]
public class Match<T> where T : Team
{
    public const int TeamsInMatch = 2;
    /// <summary>
    /// Exclusive upper bound of Random.Range, so a single draw is 0 to 4.
    /// </summary>
    private const int ScoreUpperLimit = 5;
    #region Lawyers
    public Match(T homeTeam, T guestTeam)
    {
        HomeTeam = homeTeam;
        GuestTeam = guestTeam;
        HomeScore = 0;
        GuestScore = 0;
        Result = MatchResult.None;
    }

    public T HomeTeam { get; private set; }

    public T GuestTeam { get; private set; }

    public MatchResult Result { get; private set; }

    public int HomeScore { get; private set; }

    public int GuestScore { get; private set; }

    /// <summary>
    /// Order matters: scores are generated from Result, so Result must be settled before
    /// GenerateScores runs.
    /// </summary>
    public void SimulateMatch()
    {
        GenerateMatchResult(HomeTeam, GuestTeam);
        HandleMatchResult();
        GenerateScores();
    }

    public void SimulateMatch(bool inPlayOff)
    {
        GenerateMatchResult(HomeTeam, GuestTeam, inPlayOff);
        HandleMatchResult();
        GenerateScores();
    }

    /// <summary>
    /// HandleMatchResult throws for MatchResult.None, so passing None stops before the scores are
    /// stored.
    /// </summary>
    public void SimulateMatch(MatchResult matchResult, int homeScore, int guestScore)
    {
        Result = matchResult;
        HandleMatchResult();
        SetScore(homeScore, guestScore);
    }

    private void SetScore(int homeScore, int guestScore)
    {
        HomeScore = homeScore;
        GuestScore = guestScore;
    }

    private void GenerateScores()
    {
        GenerateScoreByResult(Result);
    }

    /// <summary>
    /// Equal draws have the first value raised by one, so the two values always differ and one can
    /// reach 5; for example, 3 and 3 become 4 and 3. Won gives home the larger value, Lose gives
    /// guest the larger one, and Draw gives both the larger one. Any other result leaves the scores
    /// as they were.
    /// </summary>
    private void GenerateScoreByResult(MatchResult result)
    {
        var firstScore = GetRandomScore();
        var secondScore = GetRandomScore();
        if (firstScore == secondScore)
        {
            firstScore++;
        }
        switch (result)
        {
            case MatchResult.Won:
            {
                HomeScore = Math.Max(firstScore, secondScore);
                GuestScore = Math.Min(firstScore, secondScore);
                break;
            }
            case MatchResult.Lose:
            {
                HomeScore = Math.Min(firstScore, secondScore);
                GuestScore = Math.Max(firstScore, secondScore);
                break;
            }
            case MatchResult.Draw:
            {
                HomeScore = GuestScore = Math.Max(firstScore, secondScore);
                break;
            }
        }
    }

    private int GetRandomScore()
    {
        return Random.Range(0, ScoreUpperLimit);
    }

    /// <summary>
    /// Higher home level gives Won, lower gives Lose and equal gives Draw, before the adjustment
    /// step.
    /// </summary>
    private void GenerateMatchResult(T homeTeam, T guestTeam)
    {
        MatchResult result;
        var homeTeamLevel = homeTeam.Level;
        var guestTeamLevel = guestTeam.Level;
        if (homeTeamLevel > guestTeamLevel)
        {
            result = MatchResult.Won;
        }
        else
        {
            result = homeTeamLevel < guestTeamLevel ? MatchResult.Lose : MatchResult.Draw;
        }

        RandomizeExistingResult(homeTeam, guestTeam, result);
    }

    /// <summary>
    /// Deterministic given the levels: when the result's integer value equals the guest level
    /// clamped to 0..2, the result becomes the home level clamped to 0..2, cast to MatchResult. For
    /// example, a guest level of 5 clamps to 2; if the result's value is 2 and the home level is 1,
    /// Result becomes (MatchResult)1.
    /// </summary>
    private void RandomizeExistingResult(T homeTeam, T guestTeam, MatchResult result)
    {
        Result = ((int) result ==
                  UnityEngine.Mathf.Clamp(guestTeam.Level, 0, 2))
            ? (MatchResult) UnityEngine.Mathf.Clamp(homeTeam.Level, 0, 2)
            : result;
    }

    private void GenerateMatchResult(T homeTeam, T guestTeam, bool inPlayOffMode)
    {
        var homeTeamLevel = homeTeam.Level;
        var guestTeamLevel = guestTeam.Level;
        // Equal levels give Lose here, as this comparison has no draw branch; the adjustment step
        // can still change the outcome.
        var result = homeTeamLevel > guestTeamLevel ? MatchResult.Won : MatchResult.Lose;
        RandomizeExistingResult(homeTeam, guestTeam, result);
    }

    /// <summary>
    /// Won credits the home team and Lose credits the guest; any value without a case, including
    /// None, throws.
    /// </summary>
    private void HandleMatchResult()
    {
        switch (Result)
        {
            case MatchResult.Won:
            {
                HandleVictory(HomeTeam);
                HandleDefeat(GuestTeam);
                break;
            }
            case MatchResult.Lose:
            {
                HandleVictory(GuestTeam);
                HandleDefeat(HomeTeam);
                break;
            }
            case MatchResult.Draw:
            {
                HandleTeamDraw(HomeTeam);
                HandleTeamDraw(GuestTeam);
                break;
            }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static void HandleVictory(T team)
    {
        team.Points += CupParameters.WinPoints;
        team.Matches += 1;
        team.Won += 1;
    }

    /// <summary>
    /// A defeat adds a match and a loss but no points.
    /// </summary>
    private static void HandleDefeat(T team)
    {
        team.Matches += 1;
        team.Lose += 1;
    }

    private static void HandleTeamDraw(T team)
    {
        team.Matches += 1;
        team.Points += CupParameters.DrawPoints;
        team.Draw += 1;
    }

    #region Static functions

    /// <summary>
    /// Swaps Won and Lose to view the result from the other team's side; Draw stays Draw, None
    /// returns None, and undefined values throw.
    /// </summary>
    public static MatchResult ReverseMatchResult(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
            {
                return MatchResult.Lose;
            }
            case MatchResult.Lose:
            {
                return MatchResult.Won;
            }
            case MatchResult.Draw:
            {
                return MatchResult.Draw;
            }
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }

        return MatchResult.None;
    }

    #endregion
    #endregion
}
