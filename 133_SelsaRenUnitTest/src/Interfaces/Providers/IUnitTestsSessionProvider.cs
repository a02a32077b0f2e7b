/*
 * Keeps a Threshold and session entries, with reset, load and save through an options provider,
 * and a check for entries.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces.Settings;

namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface IUnitTestsSessionProvider
    {
        int Threshold { get; set; }
        TestsSessionEntry[] Entries { get; set; }

        void ResetSession();
        bool Load(IOptionsProvider optionsProvider);
        bool Save(IOptionsProvider optionsProvider);
        bool HasEntries();
    }
}
