/*
 * Enumerations for pawns: their role, their reaction status, their final outcome and the kind of
 * posing.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnRole
    {
        Forward,
        Goalkeeper,
        WallDefender
    }

    public enum PawnStatus
    {
        Ready,
        BallReaction,
        FinalReaction
    }

    public enum PawnFinalStatus
    {
        Win,
        Lose
    }

    public enum PawnPosingType
    {
        Happy,
        Sad,
        WarmUp
    }
}
