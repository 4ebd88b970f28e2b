namespace Acme.Config
{
    /// <summary>
    /// The settings a save snapshot records: volumes and language.
    /// </summary>
    public interface IGameSettings : IVolumeSettings, ILanguageSettings
    {
    }
}
