/*
 * Five item categories numbered from 0 in declared order.
 */
namespace Backpack
{
    public enum ThingClass
    {
        Trash,
        Food,
        Weapon,
        Fuel,
        Ammo,
    }
}
