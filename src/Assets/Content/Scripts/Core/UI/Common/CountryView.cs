using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    /// <summary>
    /// A selectable country or team: its name and flag.
    /// </summary>
    public class CountryView : MonoBehaviour
    {
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Image _flagHolder;
        [SerializeField] private Button _selectButton;

        public Text NameHolder { get { return _nameHolder; } }

        public Image FlagHolder { get { return _flagHolder; } }

        public Button SelectButton { get { return _selectButton; } }
    }
}
