/*
 * Holds the avatar, name, country flag and country name elements and exposes them read-only, so
 * callers set their contents directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public class UserInfoView : MonoBehaviour
    {
        [SerializeField] private Image _avatarHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Image _countryFlagHolder;
        [SerializeField] private Text _countryNameHolder;

        public Image AvatarHolder { get { return _avatarHolder; } }

        public Text NameHolder { get { return _nameHolder; } }

        public Image CountryFlagHolder { get { return _countryFlagHolder; } }

        public Text CountryNameHolder { get { return _countryNameHolder; } }
    }
}
