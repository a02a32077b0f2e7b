/*
 * Contract exposing a read-only Name; implementers need no setter.
 */
namespace SelsaRen.Monitor.Shared
{
    public interface IName
    {
        string Name { get; }
    }
}
