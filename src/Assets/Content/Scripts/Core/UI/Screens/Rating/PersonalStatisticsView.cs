/*
 * Defines the rows of a personal statistics panel. PersonalStatisticsFieldView is a serializable
 * plain class holding an icon, a title and a value text. Only the value text is written, by
 * Initialize. PersonalStatisticsView exposes nine such rows through read-only properties, so other
 * code fills each one with an already formatted string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    [Serializable]
    public class PersonalStatisticsFieldView
    {
        /// <summary>
        /// HideInInspector keeps the icon and title references serialized but not shown in the
        /// inspector, so any values already stored stay but cannot be reassigned there. No code
        /// here reads them.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private Image _iconHolder;
        [HideInInspector]
        [SerializeField]
        private Text _titleHolder;

        [SerializeField]
        private Text _valueHolder;

        /// <summary>
        /// Writes the string as given. Any number formatting, such as a percent sign for accuracy,
        /// is up to the caller.
        /// </summary>
        public void Initialize(string value)
        {
            _valueHolder.text = value;
        }
    }

    /// <summary>
    /// Each row is assigned in the inspector and read through its getter. No setter exists, so rows
    /// cannot be swapped at runtime.
    /// </summary>
    public class PersonalStatisticsView : MonoBehaviour
    {

        [SerializeField]
        private PersonalStatisticsFieldView _tournamentParticipationsView;
        public PersonalStatisticsFieldView TournamentParticipationsView { get { return _tournamentParticipationsView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _tournamentVictoriesView;
        public PersonalStatisticsFieldView TournamentVictoriesView { get { return _tournamentVictoriesView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _secondPlaceTournamentView;
        public PersonalStatisticsFieldView SecondPlaceTournamentView { get { return _secondPlaceTournamentView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _matchVictoriesView;
        public PersonalStatisticsFieldView MatchVictoriesView { get { return _matchVictoriesView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _shotsView;
        public PersonalStatisticsFieldView ShotsView { get { return _shotsView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _goalsView;
        public PersonalStatisticsFieldView GoalsView { get { return _goalsView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _missesView;
        public PersonalStatisticsFieldView MissesView { get { return _missesView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _accuracyView;
        public PersonalStatisticsFieldView AccuracyView { get { return _accuracyView; } }

        [SerializeField]
        private PersonalStatisticsFieldView _pointsView;
        public PersonalStatisticsFieldView PointsView { get { return _pointsView; } }
    }
}
