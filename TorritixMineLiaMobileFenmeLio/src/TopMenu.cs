/*
 * Top menu choices: None (0) and Default (1).
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public enum TopMenu
    {
        None = 0,
        Default = 1
    }
}
