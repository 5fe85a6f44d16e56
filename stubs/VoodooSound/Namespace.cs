// Stand-in for a sound library that PaymentService imports; nothing of it is called.
namespace VoodooSound
{
}
