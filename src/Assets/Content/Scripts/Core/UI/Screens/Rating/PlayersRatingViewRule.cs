/*
 * Holds two counts set in the inspector or by the constructor: a total elements number and a
 * high/low-from-current elements number. Both are exposed read-only.
 */
using System;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    [Serializable]
    public class PlayersRatingViewRule
    {
        [SerializeField]
        private int _totalElementsNumber;
        public int TotalElementsNumber { get { return _totalElementsNumber; } }

        [SerializeField]
        private int _highLowFromCurrentElementsNumber;
        public int HighLowFromCurrentElementsNumber { get { return _highLowFromCurrentElementsNumber; } }

        /// <summary>
        /// Stores both values as given, with no range check. Zero or negative counts are kept
        /// unchanged.
        /// </summary>
        public PlayersRatingViewRule(int totalElementsNumber, int highLowFromCurrentElementsNumber)
        {
            _totalElementsNumber = totalElementsNumber;
            _highLowFromCurrentElementsNumber = highLowFromCurrentElementsNumber;
        }
    }
}
