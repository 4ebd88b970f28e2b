/*
 * Parses the whole text as a long integer. On failure it returns false and sets Timestamp to -1,
 * which RobustTimestamp carries as "no time".
 */
namespace Acme.Timestamps
{
    public class LongTimeParser : ITimestampParser
    {
        public long Timestamp { get; private set; }

        public bool Parse(string timestamp)
        {
            long value;
            if (long.TryParse(timestamp, out value))
            {
                Timestamp = value;
                return true;
            }

            Timestamp = -1;
            return false;
        }
    }
}
