/*
 * Recipe categories: Common, followed by four specific ones.
 */
namespace Backpack 
{
    public enum RecipeClass
    {
        Common,

        Weapons,
        Instruments,
        Supply,
        Buildings,
    }
}
