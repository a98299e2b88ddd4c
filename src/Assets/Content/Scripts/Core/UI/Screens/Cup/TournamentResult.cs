/*
 * A cup placement: gold, silver or neither.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.Cup
{
    public enum TournamentResult
    {
        Gold,
        Silver,
        None
    }
}
