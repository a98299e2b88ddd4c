/*
 * A player listed among one season's finalists, with country, position and ranking.
 */
using System;

namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    [Serializable]
    public class SeasonPlayersFinalistsData
    {
        public string playerName;
        public int countryId;
        public int position;
        public int ranking;
    }
}
