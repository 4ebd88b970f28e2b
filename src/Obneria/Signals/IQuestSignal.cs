namespace Obneria.Signals
{
    /// <summary>
    /// Marks the quest signals.
    /// </summary>
    public interface IQuestSignal
    {
    }
}
