// Stand-in for a texture library that PaymentService imports; nothing of it is called.
namespace Substance.Game
{
}
