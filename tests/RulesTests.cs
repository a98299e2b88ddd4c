/*
 * Checks the competition rules on plain Team objects with no scene: points and counters after a
 * played match, simulated scores against their result, group pairing and standings, play-off
 * pairing, and match statistics. Teams come from NewTeam, so only the id and the ranking differ
 * between them.
 */
using System.Linq;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Xunit;

namespace Tests
{
    public class RulesTests : SceneTest
    {
        /// <summary>
        /// The id sets the name, the short name and TeamId; ranking defaults to 1000 and is the
        /// only strength input varied below.
        /// </summary>
        private static Team NewTeam(int id, int ranking = 1000)
        {
            return new Team(new TeamsRankings(-1, "Team" + id, -1, id, "T" + id, ranking));
        }

        [Theory]
        [InlineData(MatchResult.Won, 3, 0, 1, 0, 0, 1)]
        [InlineData(MatchResult.Lose, 0, 3, 0, 1, 1, 0)]
        [InlineData(MatchResult.Draw, 1, 1, 0, 0, 0, 0)]
        public void PlayedMatchUpdatesBothTeams(MatchResult result, int homePoints, int guestPoints,
            int homeWon, int guestWon, int homeLose, int guestLose)
        {
            var match = new Match<Team>(NewTeam(0), NewTeam(1));
            // The given 4–2 score must be stored as passed, whatever the result.
            match.SimulateMatch(result, 4, 2);

            Assert.Equal((homePoints, guestPoints), (match.HomeTeam.Points, match.GuestTeam.Points));
            Assert.Equal((homeWon, guestWon), (match.HomeTeam.Won, match.GuestTeam.Won));
            Assert.Equal((homeLose, guestLose), (match.HomeTeam.Lose, match.GuestTeam.Lose));
            Assert.Equal(result == MatchResult.Draw ? 1 : 0, match.HomeTeam.Draw);
            Assert.Equal((1, 1), (match.HomeTeam.Matches, match.GuestTeam.Matches));
            Assert.Equal((4, 2), (match.HomeScore, match.GuestScore));
        }

        [Fact]
        public void SimulatedScoresFitTheResult()
        {
            foreach (var inPlayOff in new bool?[] { null, false, true })
            {
                for (var i = 0; i < 60; i++)
                {
                    // i % 4 and i / 4 % 4 walk all sixteen pairs of the rankings 0, 500, 1000 and
                    // 1500; i = 6 gives a home ranking of 1000 against a guest of 500.
                    var match = new Match<Team>(NewTeam(0, 500 * (i % 4)), NewTeam(1, 500 * (i / 4 % 4)));
                    if (inPlayOff == null)
                        match.SimulateMatch();
                    else
                        match.SimulateMatch(inPlayOff.Value);

                    Assert.NotEqual(MatchResult.None, match.Result);
                    // Won exactly when home scores more and Lose exactly when it scores fewer, so
                    // a draw must be a level score, for all three overloads.
                    Assert.Equal(match.Result == MatchResult.Won, match.HomeScore > match.GuestScore);
                    Assert.Equal(match.Result == MatchResult.Lose, match.HomeScore < match.GuestScore);
                    Assert.Equal(1, match.HomeTeam.Matches);
                }
            }
        }

        [Fact]
        public void GroupOfFourPairsEveryTeamOnceAndSortsBestFirst()
        {
            var teams = Enumerable.Range(0, 4).Select(v => NewTeam(v)).ToArray();
            var group = new Group<Team>(teams, 4);

            // A round robin in index order: four teams give six matches.
            Assert.Equal(new[] { "0-1", "0-2", "0-3", "1-2", "1-3", "2-3" },
                group.Matches.Select(v => $"{v.HomeTeam.TeamId}-{v.GuestTeam.TeamId}"));

            // Match 5 is 2 v 3, won 2–0, and match 1 is 0 v 2, drawn: team 2 has 4 points and team
            // 0 has 1, and team 1 must rank above team 3 at 0 points, since 3 lost.
            group.Matches[5].SimulateMatch(MatchResult.Won, 2, 0);
            group.Matches[1].SimulateMatch(MatchResult.Draw, 1, 1);
            group.Sort();
            Assert.Equal(new[] { 2, 0, 1, 3 }, group.Teams.Select(v => v.TeamId));
        }

        [Fact]
        public void PlayOffStagePairsInOrderOrAtRandom()
        {
            var teams = Enumerable.Range(0, 8).Select(v => NewTeam(v)).ToArray();

            var ordered = new PlayOffStage<Team>(teams, false);
            Assert.Equal(new[] { "0-1", "2-3", "4-5", "6-7" },
                ordered.Matches.Select(v => $"{v.HomeTeam.TeamId}-{v.GuestTeam.TeamId}"));

            var random = new PlayOffStage<Team>(teams, true);
            Assert.Equal(4, random.Matches.Length);
            Assert.Equal(Enumerable.Range(0, 8),
                random.Matches.SelectMany(v => new[] { v.HomeTeam.TeamId, v.GuestTeam.TeamId }).OrderBy(v => v));
            // The draw must not reorder the caller's array.
            Assert.Equal(Enumerable.Range(0, 8), teams.Select(v => v.TeamId));
        }

        [Fact]
        public void MatchStatisticsGivesMissesAndAccuracy()
        {
            var statistics = new MatchStatistics { HomeShots = 3, HomeGoals = 2, GuestShots = 0, GuestGoals = 0 };

            // Misses are shots minus goals, 3 − 2 = 1; accuracy for 2 of 3 is expected as 66,
            // truncated, and zero shots must give 0.
            Assert.Equal((1, 0), (statistics.HomeMisses, statistics.GuestMisses));
            Assert.Equal((66, 0), (statistics.HomeAccuracy, statistics.GuestAccuracy));
        }
    }
}
