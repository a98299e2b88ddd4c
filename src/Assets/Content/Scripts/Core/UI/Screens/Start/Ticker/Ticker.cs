/*
 * Keeps a fixed set of scrolling content views and, while running, polls their positions every 0.3
 * seconds, raising an event when one has scrolled past a left limit. Listeners answer through
 * UpdateContentInfoWithStep, which refills the views one at a time in round-robin order. Polling
 * starts only if Initialize runs while the object is active, and Deactivate stops it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    /// <summary>
    /// The class of the start screen ticker
    /// </summary>
    public class Ticker : MonoBehaviour
    {
        #region Events

        /// <summary>
        /// Raised at most once per poll, when at least one content view lies left of the update
        /// point; with no subscriber nothing happens.
        /// </summary>
        public event Action OnUpdateTickerContentView = null;

        #endregion // Events

        #region Fields

        [SerializeField] private TickerContentView[] _tickerContentViews;
        /// <summary>
        /// Index of the next view that UpdateContentInfoWithStep fills; it wraps back to 0 after
        /// the last view.
        /// </summary>
        private int _currentStep = 0;

        /// <summary>
        /// The comparison is strict less-than, so a view sitting exactly at this x does not count
        /// as scrolled out.
        /// </summary>
        [SerializeField] private float _leftContentViewUpdatePoint = -1200f;

        private Coroutine _contentViewStatusChecker;

        #endregion // Fields

        #region Properties

        public int TickerDataCount { get { return _tickerContentViews.Length; } }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Initializes
        /// </summary>
        public void Initialize()
        {
            RunContentViewStatusChecker();
        }

        /// <summary>
        /// Deactivates
        /// </summary>
        public void Deactivate()
        {
            StopContentViewStatusChecker();
        }

        /// <summary>
        /// Update the content info with step
        /// </summary>
        /// <param name="tickerContent">Ticker content</param>
        public void UpdateContentInfoWithStep(TickerContent tickerContent)
        {
            // Example with three views: successive calls fill views 0, 1, 2, then 0 again.
            _tickerContentViews[_currentStep].Initialize(tickerContent);

            _currentStep++;

            if(_currentStep > _tickerContentViews.Length - 1)
                _currentStep = 0;
        }

        /// <summary>
        /// Fills views from index 0 and leaves _currentStep as it is; more contents than views
        /// throws IndexOutOfRangeException, and fewer leaves the remaining views unchanged.
        /// </summary>
        public void UpdateContentInfo(TickerContent[] tickerContents)
        {
            for(int i = 0; i < tickerContents.Length; i++)
            {
                _tickerContentViews[i].Initialize(tickerContents[i]);
            }
        }

        /// <summary>
        /// Runs the content view status checker
        /// </summary>
        private void RunContentViewStatusChecker()
        {
            // Coroutines cannot start on an inactive object, so an inactive ticker never begins
            // polling and Initialize has no effect.
            if(!gameObject.activeSelf)
                return;

            _contentViewStatusChecker = StartCoroutine(CheckContentViewStatusCoroutine());
        }

        /// <summary>
        /// A coroutine that checks the status of content views
        /// </summary>
        private IEnumerator CheckContentViewStatusCoroutine()
        {
            while(true)
            {
                for(int i = 0; i < _tickerContentViews.Length; i++)
                {
                    // The event keeps firing on every poll for as long as a view stays past the
                    // point, because nothing here moves it back; the break limits it to one raise
                    // per poll even when several views are past.
                    if(_tickerContentViews[i].TickerContentViewTransform.anchoredPosition.x < _leftContentViewUpdatePoint && OnUpdateTickerContentView != null)
                    {
                        OnUpdateTickerContentView.Invoke();

                        break;
                    }
                }

                // Checks about three times a second instead of every frame.
                yield return new WaitForSeconds(0.3f);
            }
        }

        /// <summary>
        /// Stops the content view status checker
        /// </summary>
        private void StopContentViewStatusChecker()
        {
            // Deactivate does nothing when no checker is running, including a second call.
            if(_contentViewStatusChecker == null)
                return;

            StopCoroutine(_contentViewStatusChecker);
            // Cleared so that a later stop returns early.
            _contentViewStatusChecker = null;
        }

        #endregion // Methods
    }
}
