/*
 * Serializable set of window view prefabs, filled in the ObneriaSettings inspector and bound as
 * one instance; ObneriaInstaller registers each field through BindWindow.
 */
using Obneria.Ui;
using Obneria.Ui.Codelock;
using System;

namespace Obneria
{
    [Serializable]
    public class Windows
    {
        public Menu              Menu;
        public Ui.Levels         Levels;
        public Options           Options;
        public Ui.Tips           Tips;
        public Ui.Game           Game;
        public Ui.LevelEnd       LevelEnd;
        public Pause             Pause;
        /// <summary>
        /// Typed as the base, so any CodelockBase view fits.
        /// </summary>
        public CodelockBase      CodelockView;
        public Ui.RingLock       RingLock;
        public DoorLock          DoorLock;
        public WiresLock         WiresLock;
        public CompassLock       CompassLock;
        public BarleyBreakLock   BarleyBreakLock;
    }
}
