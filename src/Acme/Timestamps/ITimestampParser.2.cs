namespace Acme.Timestamps
{
    /// <summary>
    /// Parses a timestamp string and reports whether it succeeded.
    /// </summary>
    public interface ITimestampParser
    {
        bool Parse(string timestamp);
        long Timestamp { get; }
    }
}
