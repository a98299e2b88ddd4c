/*
 * Displays one player row in a rating list. It exposes the position, icon, name and points holders
 * for callers to fill. It also offers helpers for the highlight background, text color, a colored
 * position frame and showing or hiding the row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    public class PlayerInRatingView : MonoBehaviour, IRatingElement
    {
        [SerializeField]
        private Text _positionHolder;
        public Text PositionHolder { get { return _positionHolder; } }

        [SerializeField]
        private Image _positionFrameHolder;

        [SerializeField]
        private Image _iconHolder;
        public Image IconHolder { get { return _iconHolder; } }

        [SerializeField]
        private Text _nameHolder;
        public Text NameHolder { get { return _nameHolder; } }

        [SerializeField]
        private Text _pointsHolder;
        public Text PointsHolder { get { return _pointsHolder; } }

        [SerializeField]
        private GameObject _highlightedBackground;

        /// <summary>
        /// Turning the highlight on forces position, name and points text to white. Turning it off
        /// leaves the current color, so callers must call SetTextColor to restore it.
        /// </summary>
        public void SetHighlightedBackgroundState(bool state)
        {
            _highlightedBackground.SetActive(state);

            if (state)
                SetTextColor(Color.white);
        }

        public void SetTextColor(Color color)
        {
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }

        /// <summary>
        /// Tints the frame and activates it. This class never deactivates the frame again.
        /// </summary>
        public void SetPositionFrame(Color color)
        {
            _positionFrameHolder.color = color;
            _positionFrameHolder.gameObject.SetActive(true);
        }

        public void SetActiveState(bool state)
        {
            gameObject.SetActive(state);
        }
    }
}
