using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.TeamSelection
{
    /// <summary>
    /// The class of the team selection screen
    /// </summary>
    public class TeamSelection : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private CountryView _teamViewPrefab;
        [SerializeField] private Transform _contentParentTransform;
        /// <summary>
        /// Number of team views per page. Must be greater than zero, because it is used as a
        /// divisor and modulus.
        /// </summary>
        [SerializeField] private int _countInPage;

        [Space]
        [SerializeField] private ScrollBarIndicator _scrollBarIndicator;

        private CountryView[] _teamViews;

        private TeamsRankings[] _teamsArray;   
        private IServerProviderGameLogick _serverProviderGameLogick;

        private bool _requestIsSent = false;

        /// <summary>
        /// PlayerPrefs key under which the selected team's TeamId is stored, not its list index.
        /// </summary>
        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";

        private bool _isInitialized;

        [SerializeField] private Transform _page;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Read on every access from the database holder.
        /// </summary>
        private int TeamsNumber { get { return ApplicationController.Instance.DataBaseHolder.TeamsList.Count; } }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Initializes the team selection screen
        /// </summary>
        public void Initialize()
        {
            // Guards against building views and adding click listeners a second time when the
            // screen is reopened.
            if(_isInitialized)
                return;

            _serverProviderGameLogick = ApplicationController.Instance.ServerProvider;

            InitializeTeamsArray();

            // Must run before InitializeTeamButtons, which reads _teamViews created here.
            UpdateTeamsTable(_teamsArray);

            InitializeTeamButtons();

            _isInitialized = true;

            // One mark for every page created, the last one partly filled included. For example,
            // 10 teams at 4 per page give three pages.
            _scrollBarIndicator.Initialize((_teamsArray.Length + _countInPage - 1) / _countInPage);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _uiController.CloseScreen();
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Initializes the array of teams
        /// </summary>
        private void InitializeTeamsArray()
        {
            _teamsArray = ApplicationController.Instance.DataBaseHolder.TeamsList.ToArray();
        }

        /// <summary>
        /// Updates the teams table
        /// </summary>
        /// <param name="teams">Teams are loaded from the server</param>
        private void UpdateTeamsTable(IList<TeamsRankings> teams)
        {
            // At this point _isInitialized is still false, so the table is built;
            // InitializeTeamsTable sets the flag itself.
            if(!_isInitialized)
                InitializeTeamsTable(teams.Count);

            InitializeTeamsViews(teams);
        }

        /// <summary>
        /// Initializes the team list
        /// </summary>
        /// <param name="numberOfTeams"></param>
        private void InitializeTeamsTable(int numberOfTeams)
        {
            InitializeTeamViewsArray(numberOfTeams);
            InstantiateTeamViews(numberOfTeams);

            _isInitialized = true;
        }

        /// <summary>
        /// Initializes the team views array
        /// </summary>
        /// <param name="length">Length of array.</param>
        private void InitializeTeamViewsArray(int length)
        {
            _teamViews = new CountryView[length];
        }

        /// <summary>
        /// Instantiates the views of the teams
        /// </summary>
        /// <param name="numberOfViews">Number of views.</param>
        private void InstantiateTeamViews(int numberOfViews)
        {
            // The first page is always created, even when there are no teams.
            Transform tempPage = ObjectCreator<Transform>.CreateObjectWithComponent(_page, _contentParentTransform);

            for(int i = 0; i < numberOfViews; i++)
            {
                // Starts a new page every _countInPage views. With 4 per page, views 0–3 go on
                // page 1 and views 4–7 on page 2.
                if(i > 0 && i % _countInPage == 0)
                    tempPage = ObjectCreator<Transform>.CreateObjectWithComponent(_page, _contentParentTransform);

                _teamViews[i] = ObjectCreator<CountryView>.CreateObjectWithComponent(_teamViewPrefab, tempPage);
            }
        }

        /// <summary>
        /// Initializes the information of the teams.
        /// </summary>
        /// <param name="teams">Teams.</param>
        private void InitializeTeamsViews(IList<TeamsRankings> teams)
        {
            // Assumes the views array is at least as long as teams, which holds because it was
            // sized from the same list.
            for(int i = 0; i < teams.Count; i++)
            {
                _teamViews[i].NameHolder.text = teams[i].Name;
                _teamViews[i].FlagHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(teams[i].TeamId);
            }
        }

        /// <summary>
        /// Initializes the team button
        /// </summary>
        private void InitializeTeamButtons()
        {
            for(int i = 0; i < _teamViews.Length; i++)
            {
                // Copied to a local so each lambda captures its own TeamId instead of the loop
                // variable.
                int tempId = _teamsArray[i].TeamId;

                _teamViews[i].SelectButton.onClick.AddListener(() =>
                {
                    OnTeamSelected(tempId);
                }); 
            }
        }

        /// <summary>
        /// Selects a team.
        /// </summary>
        private void OnTeamSelected(int teamID)
        {
            SaveCurrentTeamNumber(teamID);

            Close();
        }

        /// <summary>
        /// Saves the current team number.
        /// </summary>
        /// <param name="value">Value.</param>
        private void SaveCurrentTeamNumber(int value)
        {
            // Only written here; PlayerPrefs.Save is not called, so the write relies on Unity's
            // own persistence.
            PlayerPrefs.SetInt(CurrentTeamNumberSaveKey, value);
        }
        #endregion // Private Methods
    }
}
