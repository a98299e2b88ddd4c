/*
 * One team's row in a season's rankings, as the teams download delivers it.
 */
using System;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    /// <summary>
    /// A team's ranking in a season.
    /// </summary>
    [Serializable]
    public class TeamsRankings
    {
        public int Id;
        public string Name;
        public int SeasonId;
        /// <summary>
        /// TeamId, not Id, is the index ContentProvider uses for team icons and kits, and the value
        /// saved as the chosen team.
        /// </summary>
        public int TeamId;
        public string ShortName;
        public int Ranking;

        public TeamsRankings(int id, string name, int seasonId, int teamId, string shortName, int ranking)
        {
            Id = id;
            Name = name;
            SeasonId = seasonId;
            TeamId = teamId;
            ShortName = shortName;
            Ranking = ranking;
        }
    }
}
