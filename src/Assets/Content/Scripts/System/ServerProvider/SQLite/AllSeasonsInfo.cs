using System;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    /// <summary>
    /// A season, its dates written "yyyy-MM-dd".
    /// </summary>
    [Serializable]
    public class AllSeasonsInfo
    {
        public int SeasonId;
        public string Name;
        public string Start;
        public string End;
    }
}
