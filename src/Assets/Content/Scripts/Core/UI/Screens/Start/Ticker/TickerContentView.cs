/*
 * An inspector-set group for one ticker entry: it holds the RectTransform whose anchored position
 * the ticker polls, and it fills its avatar, name and points from a TickerContent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    /// <summary>
    /// The class of the ticker contnet view
    /// </summary>
    [Serializable]
    public class TickerContentView
    {
        #region Fields

        [SerializeField] private RectTransform _tickerContentViewTransform;
        [SerializeField] private Image _avatarHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;

        #endregion // Fields

        #region Properties

        public RectTransform TickerContentViewTransform { get { return _tickerContentViewTransform; } }

        #endregion // Properties

        #region Methods

        public void Initialize(TickerContent tickerContent)
        {
            // The avatar image is optional, and Unity's bool check skips it when it is unassigned
            // or destroyed; the name and points texts have no such check and must be assigned.
            if(_avatarHolder)
                _avatarHolder.sprite = tickerContent.Avatar;

            _nameHolder.text    = tickerContent.Name;
            _pointsHolder.text  = tickerContent.Points.ToString();
        }

        #endregion // Methods
    }
}
