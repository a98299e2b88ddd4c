/// <summary>
/// A competition's settings; the only one shown is its reward.
/// </summary>
public class CompetitionFeatures
{
    public int Reward { get; set; }
}
