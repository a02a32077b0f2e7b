/*
 * Endpoint transport protocol, Http one through Via five; no member is zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum ProtocolType
    {
        Http = 1,
        NamedPipes = 3,
        SharedMemory = 4,
        Tcp = 2,
        Via = 5
    }
}
