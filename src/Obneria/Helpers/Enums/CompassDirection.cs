/*
 * Eight compass points clockwise from North, numbered 0 to 7.
 */
namespace Obneria.Helpers.Enums
{
    public enum CompassDirection
    {
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest,
    }
}
