// Stands in for the SignalSenderNS library. The game only imports the namespace; it calls none of it.
namespace SignalSenderNS
{
    public static class SignalSender
    {
    }
}
