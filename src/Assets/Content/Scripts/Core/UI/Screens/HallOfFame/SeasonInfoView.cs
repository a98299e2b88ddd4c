/*
 * Holds the UI references for one season entry: name, dates, days left and rating rows.
 * SetCompletedState shows either the completed content or the uncompleted mask, never both, and
 * records the choice that IsCompleted reports. HallOfFameScreen reads that flag to decide which
 * views get rating rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.Rating;

namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    public class SeasonInfoView : MonoBehaviour
    {
        [SerializeField]
        private GameObject _completedElementsRootGameObject;
        [SerializeField]
        private GameObject _unCompletedMaskRootGameObject;
        [Space]
        [SerializeField]
        private Text _daysLeftHolder;
        [Space]
        [SerializeField]
        private Text _nameHolder;
        [SerializeField]
        private Text _startDateHolder;
        [SerializeField]
        private Text _endDateHolder;
        [Space]
        [SerializeField]
        private PlayerInRatingView[] _elementsInRatingViews;

        /// <summary>
        /// False until SetCompletedState is called, so a fresh view counts as not completed.
        /// </summary>
        private bool _isCompleted;

        public Text DaysLeftHolder
        {
            get
            {
                return _daysLeftHolder;
            }
        }

        public Text NameHolder
        {
            get
            {
                return _nameHolder;
            }
        }

        public Text StartDateHolder
        {
            get
            {
                return _startDateHolder;
            }
        }

        public Text EndDateHolder
        {
            get
            {
                return _endDateHolder;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return _isCompleted;
            }
        }

        /// <summary>
        /// Returns the serialized array itself, so callers change the rows in place.
        /// </summary>
        public PlayerInRatingView[] ElementInRatingViews
        {
            get
            {
                return _elementsInRatingViews;
            }
        }

        /// <summary>
        /// The two roots are always set opposite to each other, so exactly one of the completed
        /// content and the mask is visible after each call.
        /// </summary>
        public void SetCompletedState(bool state)
        {
            if (state)
            {
                _completedElementsRootGameObject.SetActive(true);
                _unCompletedMaskRootGameObject.SetActive(false);
                _isCompleted = true;
            }
            else
            {
                _completedElementsRootGameObject.SetActive(false);
                _unCompletedMaskRootGameObject.SetActive(true);
                _isCompleted = false;
            }
        }
    }
}
