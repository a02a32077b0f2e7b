/*
 * Message body validation; values differ from declaration order, and None is zero.
 */
namespace SelsaRen.Enforce.SqlServer.Broker
{
    public enum MessageTypeValidation
    {
        Empty = 2,
        None = 0,
        Xml = 3,
        XmlSchemaCollection = 1
    }
}
