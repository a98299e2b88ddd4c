/*
 * The player's name, country id and ranking, parsed from downloaded JSON.
 */
using System;

namespace Assets.Content.Scripts.System.ServerProvider
{
    [Serializable]
    public class PlayerInformation
    {
        public string Name;
        public int CountryId;
        public int Ranking;
    }
}
