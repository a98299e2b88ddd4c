/*
 * Drives a pawn's Animator by firing a trigger and, for most actions, setting a matching integer
 * chosen from a shared animation stack. Initialize must run before any other call, since it caches
 * the Animator. The four stacks are static, so every pawn shares them, and each pawn's Initialize
 * replaces them for all pawns. Role decides what SetAction does: only wall defenders react to
 * status, while posing works for any role.
 */
using Assets.Content.Scripts.Core.Pawn.Utils;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn
{
    [RequireComponent(typeof(Animator))]
    public class PawnAnimatorControllerManager : MonoBehaviour
    {
        [SerializeField]
        private PawnRole _pawnRole;

        private Animator _animator;

        private static UniqueRandomAnimationStack _inWallBallReactionAnimationStack;
        private static UniqueRandomAnimationStack _posingHappyAnimationStack;
        private static UniqueRandomAnimationStack _posingWarmUpAnimationStack;
        private static UniqueRandomAnimationStack _inWallReadyAnimationStack;

        public void Initialize()
        {
            // RequireComponent ensures an Animator is present on this object.
            _animator = gameObject.GetComponent<Animator>();

            // Each stack is rebuilt with its own count; the indices it returns are up to
            // UniqueRandomAnimationStack.
            _inWallBallReactionAnimationStack = new UniqueRandomAnimationStack(3);
            _posingHappyAnimationStack = new UniqueRandomAnimationStack(5);
            _posingWarmUpAnimationStack = new UniqueRandomAnimationStack(3);
            _inWallReadyAnimationStack = new UniqueRandomAnimationStack(3);
        }

        public float GetAnimationSpeed()
        {
            return _animator.speed;
        }

        /// <summary>
        /// Forward and Goalkeeper roles, and any other value, do nothing here.
        /// </summary>
        public void SetAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            switch (_pawnRole)
            {
                case PawnRole.Forward:
                    break;
                case PawnRole.Goalkeeper:
                    break;
                case PawnRole.WallDefender:
                    SetWallDefenderAction(pawnStatus, pawnFinalStatus);
                    break;
                default:
                    break;
            }
        }

        public void SetPosingAction(PawnPosingType posingType)
        {
            switch (posingType)
            {
                case PawnPosingType.Happy:
                    // The trigger and the variant integer are set in the same call, so the
                    // Animator sees both when the transition fires.
                    _animator.SetTrigger("isHappy");
                    var happyAnimationVariant = _posingHappyAnimationStack.GetAnimationIndex(); //One of many animations what seit in animator controller
                    _animator.SetInteger("happyIndex", happyAnimationVariant);
                    break;
                case PawnPosingType.Sad:
                    // Sad sets only a trigger, with no variant index.
                    _animator.SetTrigger("isSad");
                    break;
                case PawnPosingType.WarmUp:
                    _animator.SetTrigger("isWarmUp");
                    var warmUpAnimationVariant = _posingWarmUpAnimationStack.GetAnimationIndex();
                    _animator.SetInteger("warmUpIndex", warmUpAnimationVariant);
                    break;
                default:
                    break;
            }
        }

        private void SetWallDefenderAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            switch (pawnStatus)
            {
                case PawnStatus.Ready:
                    // Parameter names must match those in the Animator controller.
                    _animator.SetTrigger("isReady");
                    var readyAnimationVariant = _inWallReadyAnimationStack.GetAnimationIndex();
                    _animator.SetInteger("readyIndex", readyAnimationVariant);
                    break;

                case PawnStatus.BallReaction:
                    _animator.SetTrigger("isBallReaction");
                    var ballReactionAnimationVariant = _inWallBallReactionAnimationStack.GetAnimationIndex();
                    _animator.SetInteger("ballReactionIndex", ballReactionAnimationVariant);
                    break;

                case PawnStatus.FinalReaction:
                    // Win and Lose currently cause no animation change.
                    switch (pawnFinalStatus)
                    {
                        case PawnFinalStatus.Win:
                            break;
                        case PawnFinalStatus.Lose:
                            break;
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
