using Obneria.Components.Interfaces;

namespace Obneria.Signals
{
    /// <summary>
    /// Zenject signal types. Each one must be declared in ObneriaInstaller.InstallSignals before
    /// it is used.
    /// </summary>
    public class QuestSignal
    {
        public class LevelStart : Zenject.Signal<LevelStart>,  IQuestSignal { }
        public class LevelEnd   : Zenject.Signal<LevelEnd>,    IQuestSignal { }
        
        /// <summary>
        /// These carry a string payload; GetLock carries the puzzle itself.
        /// </summary>
        public class OpenLock           : Zenject.Signal<string, OpenLock>,             IQuestSignal { }
        public class SetPassword        : Zenject.Signal<string, SetPassword>,          IQuestSignal { }
        public class LockInitialization : Zenject.Signal<string, LockInitialization>,   IQuestSignal { }
        public class GetLock            : Zenject.Signal<IPuzzle, GetLock>,             IQuestSignal { }
    }
}
