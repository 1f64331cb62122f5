namespace VelroLix.Shared
{
    public class Event
    {
        public int Id { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Seconds that fans have to judge a run.
        /// </summary>
        public int VotingTime { get; set; }
    }
}
