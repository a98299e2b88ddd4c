/*
 * Per-side shot and goal counts, with misses and accuracy derived from them on every read.
 */
namespace Assets.Content.Scripts.Core.Match
{
    public class MatchStatistics
    {
        public int HomeShots { get; set; }
        public int GuestShots { get; set; }

        public int HomeGoals { get; set; }
        public int GuestGoals { get; set; }

        public int HomeMisses
        {
            get { return HomeShots - HomeGoals; }
        }
        public int GuestMisses
        {
            get { return GuestShots - GuestGoals; }
        }

        public int HomeAccuracy
        {
            // Truncated whole percent: 2 goals from 3 shots gives 200 / 3 = 66.67, so 66. No shots
            // gives 0 rather than dividing by zero.
            get { return HomeShots == 0 ? 0 : (int)(100 * HomeGoals / (HomeShots * 1f)); }
        }
        public int GuestAccuracy
        {
            get { return GuestShots == 0 ? 0 : (int)(100 * GuestGoals / (GuestShots * 1f)); }
        }
    }
}
