/*
 * Single-method sink for debug text, handed to LoadServers and Load.
 */
namespace SelsaRen.UnitTest.Interfaces
{
    public interface IMessagesListener
    {
        void Debug(string message);
    }
}
