/*
 * Hands out indexes from 0 to count−1 in random order. The pool is refilled only once it is empty,
 * so each index comes up once per round.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Utils
{
    /// <summary>
    /// Random animation variants below a count, none repeated until all were given.
    /// </summary>
    public class UniqueRandomAnimationStack
    {
        private readonly int _count;
        private readonly List<int> _indexes = new List<int>();

        public UniqueRandomAnimationStack(int count)
        {
            _count = count;
        }

        public int GetAnimationIndex()
        {
            if (_indexes.Count == 0)
            {
                for (var i = 0; i < _count; i++)
                    _indexes.Add(i);
            }

            // The int overload of Random.Range excludes its upper bound, so position is always a
            // valid index. With count 3, one round might give 2, 0, 1.
            var position = Random.Range(0, _indexes.Count);
            var index = _indexes[position];
            _indexes.RemoveAt(position);
            return index;
        }
    }
}
