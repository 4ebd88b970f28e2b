/*
 * Timestamp with a validity flag, refreshed now or after a delay.
 */
namespace Acme
{
    public interface ITimestamp
    {
        long Timestamp { get; }
        bool IsValid { get; }

        void Refresh();
        void Refresh(float delay);
    }
}
