/*
 * Endpoint state; Started is zero, so an unset field reads as started.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum EndpointState
    {
        Disabled = 2,
        Started = 0,
        Stopped = 1
    }
}
