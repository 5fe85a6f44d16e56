/*
 * An amount of one kind of resource, such as a currency or lives.
 */
namespace JellyPhysics
{
    public class Resource
    {
        public ResourceType Type;
        public int Amount;
    }
}
