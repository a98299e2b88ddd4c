/*
 * Names the menu screens. UIController keys its screen entries by these values. The order here
 * differs from MenuScene's ScreenTypes table, and the screens are created in the table's order.
 */
namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// The menu screens. CountrySelectionScreen and RatingScreen have no screen in these scripts.
    /// </summary>
    public enum ScreenType
    {
        LoginScreen,
        Start,
        CountrySelectionScreen,
        NewGameWarningScreen,
        RatingScreen,
        HallOfFameScreen,
        LoadingScreen,
        QuickLoadingScreen,
        NoInternetScreen,
        NeedUpdateScreen,
        StoreScreen,
        TeamSelectionScreen,
        CupSelectionScreen,
        GroupStageScreen,
        PlayOffScreen,
        NextMatchScreen,
        VictoryScreen,
        SecondPlaceScreen,
        DefeatScreen,
        OptionsScreen,
        LeageTableScreen,
        QuitScreen,
        TutorialScreen,
        MatchBallScreen,
        HUDScreen
    }
}
