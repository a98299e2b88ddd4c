/// <summary>
/// A match result from the home side. The order matters: Match casts levels 0..2 to it.
/// </summary>
public enum MatchResult
{
    Won,
    Lose,
    Draw,
    None
}
