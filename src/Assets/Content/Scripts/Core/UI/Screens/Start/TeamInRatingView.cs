using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    /// <summary>
    /// A view that displays the selected team in the rating list
    /// </summary>
    public class TeamInRatingView : MonoBehaviour, IRatingElement
    {
        #region Fields

        [SerializeField] private Text _positionHolder;
        [SerializeField] private Image _positionFrameHolder;
        [SerializeField] private Image _iconHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;

        [SerializeField] private GameObject _highlightedBackground;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Read-only accessors so callers fill the texts and icon without replacing the serialized
        /// references.
        /// </summary>
        public Text PositionHolder { get { return _positionHolder; } }

        public Image IconHolder { get { return _iconHolder; } }

        public Text NameHolder { get { return _nameHolder; } }

        public Text PointsHolder { get { return _pointsHolder; } }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Sets the highlighted background state
        /// </summary>
        /// <param name="state">True if the background is enabled.</param>
        public void SetHighlightedBackgroundState(bool state)
        {
            // Enabling the highlight forces all three texts to white; disabling it leaves the
            // colors as they are, so a caller that unhighlights must call SetTextColor itself to
            // restore them.
            _highlightedBackground.SetActive(state);

            if(state)
                SetTextColor(Color.white);
        }

        /// <summary>
        /// Sets the color of the texts.
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetTextColor(Color color)
        {
            // The position frame is not recolored here; SetPositionFrame handles it separately.
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }

        /// <summary>
        /// Sets the color of the position frame
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetPositionFrame(Color color)
        {
            _positionFrameHolder.color = color;

            // The frame is only ever switched on here; nothing in this view hides it again, so a
            // reused view keeps its frame.
            _positionFrameHolder.gameObject.SetActive(true);
        }

        /// <summary>
        /// Empty body: the view's active state is not changed by this call.
        /// </summary>
        public void SetActiveState(bool state)
        {
        }

        #endregion // Methods
    }
}
