/*
 * Run state of an IObject: Unknown, Waiting, Running, Failure or Success.
 */
namespace SelsaRen.UnitTest.Objects
{
    public enum State
    {
        Unknown,
        Waiting,
        Running,
        Failure,
        Success
    }
}
