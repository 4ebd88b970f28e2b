/*
 * Dialog identifiers: eight lock dialogs numbered 0 to 7, then Menu at 8.
 */
namespace Obneria.Helpers.Enums
{
    public enum Dialogs
    {
        Codelock,
        CodelockOther,
        CompassLock,
        WiresLock,
        RingLock,
        DoorLock,
        CurbstoneLock,
        BarleyBreakLock,

        Menu,
    }
}
