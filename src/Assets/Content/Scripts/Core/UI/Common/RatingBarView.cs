using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    /// <summary>
    /// The player's ranking as a number and a bar filled up to the maximum ranking.
    /// </summary>
    public class RatingBarView : MonoBehaviour
    {
        [SerializeField] private Text _ratingValueHolder;
        [SerializeField] private Image _ratingBarHolder;
        [SerializeField] private int _maxRatingValue = 3000;

        public void SetRatingValue(int value)
        {
            _ratingValueHolder.text = value.ToString();
            _ratingBarHolder.fillAmount = value / (_maxRatingValue * 1f);
        }
    }
}
