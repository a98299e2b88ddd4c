namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// The stages of the download, in the order of LoadingScreen's maximum steps.
    /// </summary>
    public enum DownloadStatusIndicator
    {
        Player,
        Teams,
        Seasons,
        TeamsFinalists,
        PlayersFinalists
    }

    /// <summary>
    /// The step a download stage has reached, counting from 1.
    /// </summary>
    public class DownloadStatus
    {
        public DownloadStatus(DownloadStatusIndicator indicator, int index)
        {
            Indicator = indicator;
            Index = index;
        }

        public DownloadStatusIndicator Indicator { get; private set; }

        public int Index { get; private set; }
    }
}
