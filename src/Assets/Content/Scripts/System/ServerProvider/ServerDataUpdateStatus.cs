namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// The data being updated, one value a download stage, then End.
    /// </summary>
    public enum ServerDataUpdateStatus
    {
        Player,
        Teams,
        Seasons,
        TeamsFinalists,
        PlayersFinalists,
        End
    }
}
