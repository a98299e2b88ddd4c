/*
 * Exercises the menu's buttons and the in-match views of a scene started by StartGameWithPlayer.
 * Each test either opens a screen through the UIController or builds a view with Create, then
 * fires button events or calls view methods directly. It then checks the texts, sprite names,
 * colours, animator flags, PlayerPrefs and AudioListener values that result. xUnit makes a new
 * instance of the class for every Fact, so each test gets its own scene from the constructor.
 * StartCupAsHome stores team 4 as the current team and starts cup 0, so the match views have a
 * Cup.Instance to read.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HUDScreen;
using Assets.Content.Scripts.Core.UI.Screens.MatchBall;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.Quit;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Billing;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The menu's buttons and the in-match views, built as the scenes hold them.
    /// </summary>
    public class ComponentTests : SceneTest
    {
        /// <summary>
        /// The scene built for this test instance, used by every Fact to reach screens, controllers
        /// and the GameManager.
        /// </summary>
        private readonly MenuScene _scene;

        public ComponentTests()
        {
            _scene = StartGameWithPlayer();
        }

        private Cup StartCupAsHome()
        {
            // Team id 4 must be stored before StartCup reads it. HudAndMatchBallShowTheMatch
            // expects this team to show as "ESP" with the "Spain icon", so these tests play as
            // Spain.
            PlayerPrefs.SetInt("CURRENT_TEAM", 4);
            // Cup index 0 is the one CupTests shows as "SMALL", the cup that is not locked.
            _scene.GameManager.StartCup(0);
            return Cup.Instance;
        }

        [Fact]
        public void TeamSelectionPagesTheTeamsAndSavesTheChoice()
        {
            var screen = _scene.Screens[ScreenType.TeamSelectionScreen].GetComponent<TeamSelection>();
            // The page size is set before the screen is shown, so the pages are laid out with 6
            // views each. With 32 teams that gives 6 pages, five of 6 and one of 2, which is why
            // both the distinct parents and the scroll-bar marks are expected to number 6.
            MenuScene.SetField(screen, "_countInPage", 6);
            _scene.UIController.ShowScreen(ScreenType.TeamSelectionScreen);

            // Only views active in the hierarchy are counted, and the 32 and the Brazil-first
            // order apply to those.
            var views = _scene.Find<CountryView>().Where(v => v.gameObject.activeInHierarchy).ToArray();
            Assert.Equal(32, views.Length);
            Assert.Equal(("Brazil", "Brazil icon"), (views[0].NameHolder.text, views[0].FlagHolder.sprite.name));
            Assert.Equal(6, views.Select(v => v.transform.parent).Distinct().Count());
            var marks = Field<Transform>(Field<Component>(screen, "_scrollBarIndicator"), "_marksParent");
            Assert.Equal(6, marks.childCount);

            // Clicking the eighth view is expected to store 7, so the position in this list
            // matches the team id saved as CURRENT_TEAM. Choosing a team is also expected to close
            // the selection screen.
            views[7].SelectButton.onClick.Invoke();
            Assert.Equal(7, PlayerPrefs.GetInt("CURRENT_TEAM"));
            Assert.False(screen.gameObject.activeSelf);
        }

        [Fact]
        public void OptionsButtonsUseTheSoundSettingAndTheStore()
        {
            _scene.UIController.ShowScreen(ScreenType.OptionsScreen);
            var options = _scene.Screens[ScreenType.OptionsScreen].GetComponent<OptionsScreen>();
            var sound = Field<SoundButton>(options, "_soundButton");
            // Two clicks on the same button must flip the state and then flip it back: volume 0
            // with the off icon, then volume 1 with the on icon.
            Field<Button>(sound, "_button").onClick.Invoke();
            Assert.Equal((0f, "soundOffIcon"), (AudioListener.volume, SpriteName(sound, "_iconHolder")));
            Field<Button>(sound, "_button").onClick.Invoke();
            Assert.Equal((1f, "soundOnIcon"), (AudioListener.volume, SpriteName(sound, "_iconHolder")));

            var noAds = Field<Button>(Field<NoAdButton>(options, "_noAdButton"), "_button");
            // While the no-ads product is not paid, a click leaves the button interactable and
            // only logs the failure. Restoring with nothing bought logs its own message.
            noAds.onClick.Invoke();
            Assert.True(noAds.interactable);
            Assert.Contains("The no-ads purchase was not paid.", Logs);
            Field<Button>(Field<RestoreButton>(options, "_restoreButton"), "_button").onClick.Invoke();
            Assert.Contains("There are no purchases to restore.", Logs);

            // Once the store marks the product as paid, the same click is expected to disable the
            // button.
            Store.SetPaid(NoAdButton.NoAdsProductId);
            noAds.onClick.Invoke();
            Assert.False(noAds.interactable);
        }

        [Fact]
        public void HudAndMatchBallShowTheMatch()
        {
            var cup = StartCupAsHome();
            _scene.UIController.ShowScreen(ScreenType.HUDScreen);
            var hud = _scene.Screens[ScreenType.HUDScreen].GetComponent<HUDScreen>();
            // The user can be drawn as either home or guest, so the opponent is taken from
            // whichever side the user's team is not on.
            var userIsHome = cup.CurrentUserMatch.HomeTeam == cup.UserTeam;
            var opponent = userIsHome ? cup.CurrentUserMatch.GuestTeam : cup.CurrentUserMatch.HomeTeam;
            Assert.Equal(("ESP", opponent.ShortName), (Text(hud, "_userTeamName"), Text(hud, "_aiTeamName")));
            Assert.Equal("Spain icon", SpriteName(hud, "_userTeamIcon"));

            var shots = Field<Image[]>(hud, "_userTeamShots");
            hud.ResetMatchStatistics();
            // Both calls pass the same eight flags. With 1 as the second argument, the first three
            // icons read absent, missed, absent. Raising it to 7 turns the third icon into a goal.
            hud.SetUserStatistics(new[] { true, false, true, true, true, true, true, false }, 1);
            Assert.Equal(new[] { "shotAbsend", "shotMissed", "shotAbsend" }, shots.Take(3).Select(v => v.sprite.name));
            hud.SetUserStatistics(new[] { true, false, true, true, true, true, true, false }, 7);
            Assert.Equal("shotInGoal", shots[2].sprite.name);

            // A null icon with false is expected to show the guest-side ball and set guestTrigger.
            // DeactivateMatchBall must then hide both the HUD and that ball.
            hud.InitializeMatchBall(null, false);
            Assert.True(Field<GameObject>(hud, "_matchBallGuest").activeSelf);
            Assert.True(Field<Animator>(hud, "_animator").GetBool("guestTrigger"));
            hud.DeactivateMatchBall();
            Assert.False(hud.gameObject.activeSelf || Field<GameObject>(hud, "_matchBallGuest").activeSelf);

            var matchBall = _scene.Screens[ScreenType.MatchBallScreen].GetComponent<MatchBallScreen>();
            // Team id 2 gives the "Argentina icon". With true, the home holder and homeTrigger are
            // used instead of the guest ones.
            matchBall.InitializeMatchBall(_scene.ApplicationController.ContentProvider.GetTeamIcon(2), true);
            Assert.Equal("Argentina icon", SpriteName(matchBall, "_homeTeamIconHolder"));
            Assert.True(Field<Animator>(matchBall, "_animator").GetBool("homeTrigger"));

            var inMatchView = _scene.Create<InMatchView>();
            inMatchView.ResetMatchStatistics();
            // Seven flags with the second flag set and 6 as the count are expected to mark the
            // AI's second shot as a goal.
            inMatchView.SetAIStatistics(new[] { false, true, false, false, false, false, false }, 6);
            Assert.Equal("shotInGoal", Field<Image[]>(inMatchView, "_aiTeamShots")[1].sprite.name);

            var flags = _scene.Create<StadiumFlags>();
            // Ids 2 and 4 are Argentina and Spain, and the guest flags show the "Spain icon", so
            // the second argument feeds the guest flags.
            InMatchVisuals.SetTeamFlagsTextures(2, 4);
            Assert.Equal("Spain icon", Field<Renderer[]>(flags, "_guestTeamFlags")[0].material.mainTexture.name);
        }

        [Fact]
        public void ResultViewAndPauseShowTheMatch()
        {
            var cup = StartCupAsHome();
            var view = _scene.Create<InMatchResultView>();
            // A draw is expected to show only the draw title, with the result and lose titles
            // hidden.
            view.Initialize(MatchResult.Draw, false);
            Assert.True(Field<GameObject>(view, "_resultScreen").activeSelf);
            Assert.Equal((false, false, true), (Field<Text>(view, "_resultTitle").gameObject.activeSelf,
                Field<Text>(view, "_loseTitle").gameObject.activeSelf, Field<Text>(view, "_drawTitle").gameObject.activeSelf));
            view.SetMatchGroupTitle();
            // Before any match is played, the group title ends with " / " and the match title
            // reads "MATCH 1".
            Assert.Equal(($"GROUP {cup.UserTeamGroup.GroupChar} / ", "MATCH 1"), (Text(view, "_groupTitleHolder"), Text(view, "_matchTitleHolder")));

            // Index 1 highlights the AI team's name and leaves the user's name white.
            // UnHighlight(1) must restore white.
            view.Highlight(1);
            Assert.Equal(OldUIController.Instance.HighlightColor, view.AITeamName.color);
            Assert.Equal(Color.white, view.UserTeamName.color);
            view.UnHighlight(1);
            Assert.Equal(Color.white, view.AITeamName.color);
            // With false, the first win element is expected hidden and the first note-win element
            // shown.
            view.SetElements(false);
            Assert.Equal((false, true), (Field<GameObject[]>(view, "_elementsWin")[0].activeSelf, Field<GameObject[]>(view, "_elementsNoteWin")[0].activeSelf));

            var pause = _scene.Create<PauseScreen>();
            // The user's team is passed as home with the score 3 to 2, so the row under _matchVive
            // must read Spain, 3 and 2.
            pause.Initialize(cup.UserTeam, cup.CurrentUserMatch.GuestTeam, 3, 2);
            var row = Field<MatchView>(pause, "_matchVive");
            Assert.Equal(("Spain", "3", "2"), (Text(row, "_homeTeamNameHolder"), Text(row, "_homeScoreHolder"), Text(row, "_guestScoreHolder")));
        }
    }
}
