using System;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// The game's art, indexed by team, country or variant, and the team and country names.
    /// </summary>
    public class ContentProvider : MonoBehaviour
    {
        private const string CountriesDataFilePath = "CountriesData/Countries";

        [SerializeField] private Sprite[] _teamIcons;
        [SerializeField] private Sprite[] _nextMatchTeamIcons;
        [SerializeField] private Sprite[] _countryFlags;
        [SerializeField] private Texture2D[] _playerModelTextures;
        [SerializeField] private Texture2D[] _playerBootsTextures;

        private string[] _countryNames;

        public Sprite GetTeamIcon(int teamId)
        {
            return _teamIcons[teamId];
        }

        public Sprite GetNextMatchTeamIcon(int teamId)
        {
            return _nextMatchTeamIcons[teamId];
        }

        public string GetTeamName(int teamId)
        {
            return ApplicationController.Instance.DataBaseHolder.TeamsList.Find(v => v.TeamId == teamId).Name;
        }

        public Sprite GetCountryFlag(int countryId)
        {
            return _countryFlags[countryId];
        }

        /// <summary>
        /// Names come from the bundled countries file, one a line in the order of the country ids.
        /// </summary>
        public string GetCountryName(int countryId)
        {
            if (_countryNames == null)
            {
                _countryNames = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(CountriesDataFilePath).text
                    .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }

            return _countryNames[countryId];
        }

        /// <summary>
        /// The team's kit.
        /// </summary>
        public Texture2D GetPlayerModelTexture(int teamId)
        {
            return _playerModelTextures[teamId];
        }

        public Texture2D GetPlayerBootsTexture(int index)
        {
            return _playerBootsTextures[index];
        }
    }
}
