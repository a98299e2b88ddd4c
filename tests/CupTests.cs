/*
 * Drives whole cups through the MenuScene's GameManager and screens. StartSmallCup stores a team
 * id and starts cup 0. Play reports a finished user match as MatchStatistics, putting the goals on
 * the user's home or guest side. WinGroup wins all three group matches and presses the button that
 * starts the play-off. The tests then read Cup.Instance and the screens' fields to check the
 * selection, group table, play-off pairing, final, defeat and options flows. Several tests start a
 * second cup after the first ends, to check what the earlier result leaves behind.
 */
using System.Linq;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.Cup;
using Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection;
using Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage;
using Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff;
using Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Defeat;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Victory;
using Assets.Content.Scripts.Core.UI.Screens.Warning;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A cup from the selection to its end, through the GameManager and the screens.
    /// </summary>
    public class CupTests : SceneTest
    {
        /// <summary>
        /// The scene for this test instance, built anew by the constructor because xUnit creates
        /// one instance per Fact.
        /// </summary>
        private readonly MenuScene _scene;

        public CupTests()
        {
            _scene = StartGameWithPlayer();
        }

        /// <summary>
        /// Takes the component of type T from the screen object registered for that ScreenType.
        /// </summary>
        private T Screen<T>(ScreenType type)
        {
            return _scene.Screens[type].GetComponent<T>();
        }

        /// <summary>
        /// Reads activeSelf, so it reports the screen object's own flag and does not check whether
        /// its parents are active.
        /// </summary>
        private bool IsOpen(ScreenType type)
        {
            return _scene.Screens[type].activeSelf;
        }

        private Cup StartSmallCup(int teamId = 5)
        {
            // Team id 5 is the default, and the tests expect it to be England.
            PlayerPrefs.SetInt("CURRENT_TEAM", teamId);
            _scene.UIController.ShowScreen(ScreenType.CupSelectionScreen);
            _scene.GameManager.StartCup(0);
            return Cup.Instance;
        }

        /// <summary>Plays the user's next match with the user's and the opponent's goals.</summary>
        private void Play(int userGoals, int opponentGoals)
        {
            // After StartCup the next-match screen is already open, so the first Play goes
            // straight to the result. Later rounds are started from the group-stage or play-off
            // screen through GoToNextCupMatch.
            if (!IsOpen(ScreenType.NextMatchScreen))
                _scene.GameManager.GoToNextCupMatch();
            // The user may be drawn as either side, so the goals are swapped to match. For
            // example, Play(4, 2) with the user as guest sends HomeGoals 2 and GuestGoals 4.
            var userIsHome = Cup.Instance.CurrentUserMatch.HomeTeam == Cup.Instance.UserTeam;
            _scene.GameManager.OnUserMatchFinished(new MatchStatistics
            {
                HomeShots = 5, GuestShots = 5,
                HomeGoals = userIsHome ? userGoals : opponentGoals,
                GuestGoals = userIsHome ? opponentGoals : userGoals
            });
        }

        private void WinGroup()
        {
            // Three 5-0 wins give 9 points. Each team plays three group matches, as the group test
            // asserts, so this finishes the group stage with the user qualified.
            Play(5, 0);
            Play(5, 0);
            Play(5, 0);
            // The play-off is entered by clicking the group-stage screen's button, not by a
            // GameManager call.
            Field<Button>(Screen<GroupStageScreen>(ScreenType.GroupStageScreen), "_startPlayOffButton").onClick.Invoke();
        }

        [Fact]
        public void CupSelectionShowsTheCupsAndKeepsALockedOneShut()
        {
            _scene.UIController.ShowScreen(ScreenType.CupSelectionScreen);
            var screen = Screen<CupSelectionScreen>(ScreenType.CupSelectionScreen);
            var views = Field<TournamentView[]>(screen, "_tournamentViews");

            Assert.Equal(("SMALL", "LARGE"), (Text(views[0], "_titleHolder"), Text(views[1], "_titleHolder")));
            // The second cup's price and reward are expected as 1000 and 1500.
            Assert.Equal(("1000", "1500"), (Text(views[1], "_priceHolder"), Text(views[1], "_rewardHolder")));
            Assert.Equal("noneResultIcon", SpriteName(views[0], "_resultIconHolder"));
            // Only the second cup shows its locked panel, and its play button is disabled.
            Assert.Equal((false, true), (Field<GameObject>(views[0], "_lockedPanel").activeSelf, Field<GameObject>(views[1], "_lockedPanel").activeSelf));
            Assert.False(Field<Button>(views[1], "_playButton").interactable);
            screen.ShowUnlockWindow();
            Assert.True(Field<GameObject>(screen, "_unlockWindow").activeSelf);
            screen.CloseUnlockWindow();
            Assert.False(Field<GameObject>(screen, "_unlockWindow").activeSelf);

            // Starting the locked cup must create no Cup.Instance and must not open the next-match
            // screen.
            _scene.GameManager.StartCup(1);
            Assert.Null(Cup.Instance);
            Assert.False(IsOpen(ScreenType.NextMatchScreen));
        }

        [Fact]
        public void GroupStageUpdatesTheTableRoundByRound()
        {
            var cup = StartSmallCup();
            var nextMatch = Screen<NextMatchScreen>(ScreenType.NextMatchScreen);
            Assert.Equal("England", cup.UserTeam.Name);
            Assert.Equal($"GROUP {cup.UserTeamGroup.GroupChar} / MATCH 1", Text(nextMatch, "_screenTitleHolder"));
            var matchView = Field<MatchView>(nextMatch, "_currentMatchView");
            Assert.Contains("England", new[] { Text(matchView, "_homeTeamNameHolder"), Text(matchView, "_guestTeamNameHolder") });

            // A 4-2 win gives 3 points. Every team in the group must have played once, so the
            // group's other match is played in the same step. That is why two group matches have a
            // result.
            Play(4, 2);
            var screen = Screen<GroupStageScreen>(ScreenType.GroupStageScreen);
            var groupView = Field<GroupView>(screen, "_groupView");
            Assert.True(IsOpen(ScreenType.GroupStageScreen));
            Assert.False(IsOpen(ScreenType.NextMatchScreen));
            Assert.Equal("2", groupView.CurrentGroupMatchNumber.text);
            Assert.All(cup.UserTeamGroup.Teams, v => Assert.Equal(1, v.Matches));
            Assert.Equal(3, cup.UserTeam.Points);
            // The table shows the name in capitals, and only the user's row is highlighted.
            var userRow = groupView.TeamsInGroup.Single(v => Text(v, "_nameHolder") == "ENGLAND");
            Assert.True(userRow.IsHighlighted);
            Assert.Single(groupView.TeamsInGroup, v => v.IsHighlighted);
            Assert.Equal(2, cup.UserGroupMatches.Count(v => v.Result != MatchResult.None));

            // After a draw and a loss, the record is 1 won, 1 drawn and 1 lost, so the points are
            // 3·1 + 1 = 4. The match number shown stays at 3 once the group is done.
            Play(2, 2);
            Play(1, 3);
            Assert.True(cup.GroupStageIsCompleted);
            Assert.Equal("3", groupView.CurrentGroupMatchNumber.text);
            Assert.All(cup.UserTeamGroup.Teams, v => Assert.Equal(3, v.Matches));
            Assert.Equal((1, 1, 1, 4), (cup.UserTeam.Won, cup.UserTeam.Draw, cup.UserTeam.Lose, cup.UserTeam.Points));
            Assert.All(cup.UserTeamGroup.Teams, v => Assert.Equal(3 * v.Won + v.Draw, v.Points));
            // The group's Teams list must already be sorted by points, highest first.
            Assert.Equal(cup.UserTeamGroup.Teams.OrderByDescending(v => v.Points), cup.UserTeamGroup.Teams);
            Assert.True(Field<GameObject>(screen, "_groupStageMask").activeSelf);
            // Goals 4 + 2 + 1 = 7, and shots 3 matches × 5 = 15, which divided by 5 gives 3.
            Assert.Equal((3, 7, 8, 3), (cup.Statistics.Matches, cup.Statistics.Goals, cup.Statistics.Missed, cup.Statistics.Shots / 5));
        }

        [Fact]
        public void PlayOffPairsTheGroupsBestAndWinnersGoOn()
        {
            var cup = StartSmallCup();
            WinGroup();

            Assert.True(IsOpen(ScreenType.PlayOffScreen));
            // The first play-off stage holds 8 teams in 4 matches, shown as "PLAY OFF 1 / 8". That
            // stage is followed by "1 / 4" and then "FINAL".
            var firstStage = cup.PlayOffStages[0].Matches.SelectMany(v => new[] { v.HomeTeam, v.GuestTeam }).ToArray();
            Assert.Equal(8, firstStage.Length);
            Assert.Contains(cup.UserTeam, firstStage);
            var playOff = Screen<PlayOffScreen>(ScreenType.PlayOffScreen);
            var view = Field<PlayOffView>(playOff, "_playOffView");
            Assert.Equal("PLAY OFF 1 / 8", Text(view, "_currentStageInfo"));
            // Exactly one view of the first play-off stage highlights a side: the one holding the
            // user's match.
            Assert.Single(view.SecondPlayOffStageMatchViews, v => Field<GameObject>(v, "_homeTeamHighlightedBackground").activeSelf
                                                                  || Field<GameObject>(v, "_guestTeamHighlightedBackground").activeSelf);

            Play(3, 1);
            // Each winner is taken as the guest when the result is Lose, else the home team. The
            // winners of matches 0 and 1 must make up the next stage's first match, and so on in
            // order.
            var winners = cup.PlayOffStages[0].Matches.Select(v => v.Result == MatchResult.Lose ? v.GuestTeam : v.HomeTeam);
            Assert.Equal(winners, cup.PlayOffStages[1].Matches.SelectMany(v => new[] { v.HomeTeam, v.GuestTeam }));
            Assert.Equal("PLAY OFF 1 / 4", Text(view, "_currentStageInfo"));
            var userMatch = cup.PlayOffStages[0].Matches.ToList().FindIndex(v => v.HomeTeam == cup.UserTeam || v.GuestTeam == cup.UserTeam);
            // The user's match index in the stage is also the index of its view, so that view must
            // show the stored home and guest scores.
            var scores = (cup.PlayOffStages[0].Matches[userMatch].HomeScore.ToString(), cup.PlayOffStages[0].Matches[userMatch].GuestScore.ToString());
            Assert.Equal(scores, (Text(view.SecondPlayOffStageMatchViews[userMatch], "_homeScoreHolder"), Text(view.SecondPlayOffStageMatchViews[userMatch], "_guestScoreHolder")));

            Play(2, 0);
            Assert.True(cup.NextMatchIsFinal);
            Assert.Equal("FINAL", Text(view, "_currentStageInfo"));
            // On reaching the final, the cup image is expected fully opaque, with alpha 1.
            Assert.Equal(1f, Field<Image>(playOff, "_finalCupHolder").color.a);
            playOff.OnBackButtonClicked();
            Assert.False(IsOpen(ScreenType.PlayOffScreen));
        }

        [Fact]
        public void TheFinalDecidesGoldOrSilver()
        {
            var cup = StartSmallCup();
            WinGroup();
            Play(3, 1);
            Play(3, 1);
            // Three group matches and three play-off matches make the 6 matches shown. A 4-3 win
            // in the final opens the victory screen and records Gold.
            Play(4, 3);
            Assert.True(IsOpen(ScreenType.VictoryScreen));
            var victory = Screen<VictoryScreen>(ScreenType.VictoryScreen);
            Assert.Equal(("ENGLAND", "1255"), (Text(victory, "_teamNameHolder"), Text(victory, "_teamRatingPointsHolder")));
            Assert.Equal("6", Text(Field<CupStatisticsView>(victory, "_cupStatisticsView"), "_matchesValue"));
            Assert.Equal("1500", Text(Field<RatingBarView>(victory, "_ratingBarView"), "_ratingValueHolder"));
            Assert.Equal(TournamentResult.Gold, cup.CupFeatures.LasTournamentResult);
            // Starting a new league from the victory screen must leave no current competition, so
            // StartSmallCup can begin a new cup.
            victory.OnStartNewLeageButtonClicked();
            Assert.Null(_scene.GameManager.CurrentCompetition);

            StartSmallCup();
            WinGroup();
            Play(3, 1);
            Play(3, 1);
            // Losing the final 3-4 opens the second-place screen. The small cup's view is then
            // expected to show the silver icon.
            Play(3, 4);
            Assert.True(IsOpen(ScreenType.SecondPlaceScreen));
            Assert.Equal("ENGLAND", Text(Screen<SecondPlaceScreen>(ScreenType.SecondPlaceScreen), "_teamPlaceNameHolder"));
            _scene.UIController.ShowScreen(ScreenType.CupSelectionScreen);
            var views = Field<TournamentView[]>(Screen<CupSelectionScreen>(ScreenType.CupSelectionScreen), "_tournamentViews");
            Assert.Equal("silverResultIcon", SpriteName(views[0], "_resultIconHolder"));
        }

        [Fact]
        public void GoingOutShowsTheDefeat()
        {
            var cup = StartSmallCup();
            // Three 0-3 losses leave the user unqualified.
            Play(0, 3);
            Play(0, 3);
            Play(0, 3);
            Assert.False(cup.UserIsQualified);
            // Pressing the play-off button then gives no play-off and opens the defeat screen
            // instead.
            Field<Button>(Screen<GroupStageScreen>(ScreenType.GroupStageScreen), "_startPlayOffButton").onClick.Invoke();
            Assert.False(cup.InPlayOff);
            Assert.True(IsOpen(ScreenType.DefeatScreen));
            var defeat = Screen<DefeatScreen>(ScreenType.DefeatScreen);
            Assert.Equal(("ENGLAND", "1255"), (Text(defeat, "_userTeamNameHolder"), Text(defeat, "_teamRatingPointsHolder")));
            Assert.Equal("15", Text(Field<CupStatisticsView>(defeat, "_cupStatisticsView"), "_missesValue"));
            // The pawn on the defeat screen is expected to play its sad state.
            Assert.True(Field<Animator>(Field<Component>(defeat, "_pawnAnimatorControllerManager"), "_animator").GetBool("isSad"));

            StartSmallCup();
            WinGroup();
            // Losing the first play-off match also leads to defeat and records the result as None.
            Play(1, 2);
            Assert.True(IsOpen(ScreenType.DefeatScreen));
            Assert.Equal(TournamentResult.None, Cup.Instance.CupFeatures.LasTournamentResult);
            // Starting a new league from the defeat screen must delete the cup saves and return to
            // the start screen, with the cup, play-off and defeat screens closed.
            defeat.OnStartNewLeageButtonClicked();
            Assert.False(_scene.GameManager.CupGameSavesExist);
            Assert.True(IsOpen(ScreenType.Start));
            Assert.False(IsOpen(ScreenType.CupSelectionScreen) || IsOpen(ScreenType.PlayOffScreen) || IsOpen(ScreenType.DefeatScreen));
        }

        [Fact]
        public void OptionsOfferANewGameOnlyDuringACup()
        {
            _scene.UIController.ShowScreen(ScreenType.OptionsScreen);
            var options = Screen<OptionsScreen>(ScreenType.OptionsScreen);
            // Before any cup, the new-game button is disabled and the user name is empty.
            Assert.False(Field<Button>(options, "_startNewGameButton").interactable);
            Assert.Equal(string.Empty, Text(Field<UserInfoView>(options, "_userInfoView"), "_nameHolder"));
            options.Close();

            var cup = StartSmallCup();
            // After one played match the button is enabled. The warning then shows the next match
            // as "MATCH 2", with the current opponent in the guest slot.
            Play(1, 0);
            _scene.UIController.ShowScreen(ScreenType.OptionsScreen);
            Assert.True(Field<Button>(options, "_startNewGameButton").interactable);
            options.OnStartNewGameButtonClicked();
            var warning = Screen<NewLeageWarningScreen>(ScreenType.NewGameWarningScreen);
            Assert.Equal($"GROUP {cup.UserTeamGroup.GroupChar} / MATCH 2", Text(warning, "_currentStageInfo"));
            Assert.Equal(cup.CurrentUserMatch.GuestTeam.ShortName, Text(Field<MatchView>(warning, "_currentMatchView"), "_guestTeamNameHolder"));
            Assert.Equal("1500", Text(Field<RatingBarView>(warning, "_ratingBarView"), "_ratingValueHolder"));
            // Confirming the warning closes it and leaves no Cup.Instance.
            warning.OnStartNewLeageButtonClicked();
            Assert.False(IsOpen(ScreenType.NewGameWarningScreen));
            Assert.Null(Cup.Instance);
        }
    }
}
