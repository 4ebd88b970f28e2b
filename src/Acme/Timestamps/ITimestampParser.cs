/*
 * Contract for turning fetched text into a timestamp: Parse reports success and Timestamp holds
 * the result.
 */
namespace Acme.Timestamps
{
    public interface ITimestampParser
    {
        long Timestamp { get; }
        bool Parse(string timestamp);
    } 
}
