/// <summary>
/// Cup sizes, smallest first; the order is used as an index and compared.
/// </summary>
public enum TournamentType
{
    Small,
    Large
}
