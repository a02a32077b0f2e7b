/*
 * Exposes a server record list and a Load that reads from an IOptionsProvider and reports to an
 * IMessagesListener.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces.Settings;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface IUnitTestExplorerLayout
    {
        List<ServerRecord> Servers { get; }

        bool Load(IOptionsProvider provider, IMessagesListener listener);
    }
}
