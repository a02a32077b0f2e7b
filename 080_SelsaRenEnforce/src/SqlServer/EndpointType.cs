/*
 * Endpoint payload type, values one to four; no member is zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum EndpointType
    {
        DatabaseMirroring = 4,
        ServiceBroker = 3,
        Soap = 1,
        TSql = 2
    }
}
