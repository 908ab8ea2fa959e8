/*
 * Node kinds, where Normal is listed first and so is the default value.
 */
namespace Zenretra
{
    public enum NodeTypes
    {
        Normal,
        Blocker
    }
}
