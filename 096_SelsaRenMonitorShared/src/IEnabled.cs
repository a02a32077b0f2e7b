/*
 * Contract for anything that can be switched on or off.
 */
namespace SelsaRen.Monitor.Shared
{
    public interface IEnabled
    {
        bool Enabled { get; set; }
    }
}
