/*
 * Exposes the start screen's team icon, team name and the current and total team number text
 * fields as read-only properties, so code outside this view fills them in; the view itself writes
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    /// <summary>
    /// A view that displays the selected team on the start screen
    /// </summary>
    public class TeamInStartScreenView : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamNameHolder;
        /// <summary>
        /// The current and total numbers are separate Text fields, so each one has to be written on
        /// its own.
        /// </summary>
        [SerializeField] private Text _currentTeamNumberHolder;
        [SerializeField] private Text _totalTeamsNumberHolder;

        #endregion // Fields

        #region Properties

        public Image TeamIconHolder { get { return _teamIconHolder; } }

        public Text TeamNameHolder { get { return _teamNameHolder; } }

        public Text CurrentTeamNumberHolder { get { return _currentTeamNumberHolder; } }

        public Text TotalTeamsNumberHolder { get { return _totalTeamsNumberHolder; } }

        #endregion // Properties
    }
}
