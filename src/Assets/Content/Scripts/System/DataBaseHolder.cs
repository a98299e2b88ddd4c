using System;
using System.Collections.Generic;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// The data the game downloads (or, offline, reads from its resources).
    /// </summary>
    public class DataBaseHolder
    {
        public List<TeamsRankings> TeamsList { get; set; } = new List<TeamsRankings>();

        public PlayerInformation PlayerInformation { get; set; }

        /// <summary>
        /// Oldest first; the finished seasons come before the running one.
        /// </summary>
        public List<AllSeasonsInfo> AllSeasonsInfo { get; set; } = new List<AllSeasonsInfo>();

        public Dictionary<int, SeasonPlayersFinalistsData[]> SeasonPlayersFinalists { get; set; } =
            new Dictionary<int, SeasonPlayersFinalistsData[]>();

        public Dictionary<int, List<SeasonTeamsFinalistsData>> SeasonTeamsFinalists { get; set; } =
            new Dictionary<int, List<SeasonTeamsFinalistsData>>();

        /// <summary>
        /// The time left until the running season ends.
        /// </summary>
        public TimeSpan SeasonEndTime { get; set; }
    }
}
