/*
 * Which side of a conversation may send a message type; Initiator is zero.
 */
namespace SelsaRen.Enforce.SqlServer.Broker
{
    public enum MessageSource
    {
        Initiator = 0,
        InitiatorAndTarget = 1,
        Target = 2
    }
}
