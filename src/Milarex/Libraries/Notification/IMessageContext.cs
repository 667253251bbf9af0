namespace Milarex.Libraries.Notification
{
    /// <summary>
    /// Context that travels with a message sent to a session. The concrete class is the caller's
    /// own and must be a known type wherever the context crosses the wire.
    /// </summary>
    public interface IMessageContext
    {
    }
}
