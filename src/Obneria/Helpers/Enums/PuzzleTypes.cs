/*
 * Seven puzzle controller kinds numbered 0 to 6 in declared order.
 */
namespace Obneria.Helpers.Enums
{
    public enum PuzzleTypes
    {
        CodeLockController,
        CompassLockController,
        WiresLockController,
        RingLockController,
        DoorLockController,
        CurbstoneLockController,
        BarleyBreakLockController,
    }
}
