/// <summary>
/// The user's totals over a competition.
/// </summary>
public class CompetitionStatistics
{
    public int Goals { get; set; }

    public int Missed { get; set; }

    public int Shots { get; set; }

    public int Matches { get; set; }
}
