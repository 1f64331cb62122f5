/*
 * Holds one vote as an event id and its decimal score.
 */
namespace VelroLix.Shared
{
    public class EventVote
    {
        public int EventId { get; set; }

        public decimal Score { get; set; }
    }
}
