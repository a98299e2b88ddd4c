public static class MatchLogic
{
    /// <summary>
    /// Regular penalty turns per side before sudden death.
    /// </summary>
    public const int TurnsPerMatch = 5;
}
