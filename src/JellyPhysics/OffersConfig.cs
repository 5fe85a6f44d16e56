/*
 * The offers config; it has no fields.
 */
namespace JellyPhysics
{
    public class OffersConfig
    {
    }
}
