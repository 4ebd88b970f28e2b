/*
 * Three button behaviours: click, toggle and push.
 */
namespace Cola
{
    public enum ButtonType
    {
        Click,
        Toggle,
        Push,
    }
}
