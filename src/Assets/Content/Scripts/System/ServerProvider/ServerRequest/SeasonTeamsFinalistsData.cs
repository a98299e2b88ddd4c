/*
 * A team listed among one season's finalists, with position and ranking.
 */
using System;

namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    [Serializable]
    public class SeasonTeamsFinalistsData
    {
        public int teamId;
        public int position;
        public int ranking;
    }
}
