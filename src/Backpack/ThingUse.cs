/*
 * Nine item actions numbered implicitly from 0 in declared order.
 */
namespace Backpack
{
    public enum ThingUse
    {
        Drop,

        Use,
        Build,

        Wear,

        Eat,
        Drink,
        Pour,
        Break,
        
        Dismantle,
    }
}
