/*
 * Four read-only flags: cloud, old and saved versions, and first run.
 */
namespace Acme.Cloud
{
    public interface ISaveGameTypeChecker
    {
        bool HasCloudVersion { get; }
        bool HasOldVersion { get; }
        bool HasSavedVersion { get; }
        bool FirstRun { get; }
    }
}
