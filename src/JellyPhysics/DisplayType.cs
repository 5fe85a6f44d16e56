/*
 * The display types: None, Jelly, Face and KeyJelly.
 */
namespace JellyPhysics
{
    public enum DisplayType
    {
        None,
        Jelly,
        Face,
        KeyJelly
    }
}
