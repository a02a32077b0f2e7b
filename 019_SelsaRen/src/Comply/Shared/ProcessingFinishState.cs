/*
 * Lists how processing ended: normally, unsupported, by exception or by timeout.
 */
namespace SelsaRen.Comply.Shared
{
    public enum ProcessingFinishState
    {
        Normal,
        Unsupported,
        Exception,
        TimeOut
    }
}
