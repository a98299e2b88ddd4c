/*
 * Builds the offline team list from a text resource. FillDatabaseHolder must load the text before
 * parsing, since _teamsData starts empty. Parsing splits on line breaks and spaces and reads each
 * four tokens as name, number, text, number, adding one ranking per group to the shared database
 * holder.
 */
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Content.Scripts.Core.Offline
{
    public class OfflineModule
    {
        private const string TeamsDataFilePath = "TeamsData/Teams";

        private const int TeamFieldsCount = 4;

        private string _teamsData = string.Empty;

        public void FillDatabaseHolder()
        {
            LoadTeamsData();
            CreateTeams();
        }

        private void LoadTeamsData()
        {
            _teamsData = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(TeamsDataFilePath).text;
        }
        private void CreateTeams()
        {
            // CRLF is listed before LF so it counts as one break. Spaces split too, so every field
            // must be one word, and doubled separators leave empty tokens that shift later fields.
            var teamsDataComponents = _teamsData.Split(new string[] { "\r\n", "\n", " " }, global::System.StringSplitOptions.None);

            // The list is replaced before the check, so unreadable data leaves an empty list, not
            // the previous one.
            Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList = new List<TeamsRankings>();

            if (teamsDataComponents.Length < TeamFieldsCount)
            {
                Debug.Log("Can't read teams data!");
                return;
            }

            for (var i = 0; i < teamsDataComponents.Length; i += TeamFieldsCount)
            {
                // Stops when fewer tokens than a whole record remain, such as the empty tokens
                // after trailing newlines. int.Parse throws on a non-numeric field.
                if (i > teamsDataComponents.Length - TeamFieldsCount)
                    break;

                // For "A 1 B 2\nC 3 D 4\n" nine tokens arise; i = 0 and 4 add two teams, and i = 8
                // stops.
                Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList.Add(new TeamsRankings(-1, teamsDataComponents[i], -1, int.Parse(teamsDataComponents[i + 1]),
                    teamsDataComponents[i + 2], int.Parse(teamsDataComponents[i + 3])));
            }

        }
    }
}
