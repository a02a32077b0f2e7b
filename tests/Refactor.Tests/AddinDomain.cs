using System;
using System.IO;

namespace Refactor.Tests
{
    /// <summary>
    /// The options, their folder and the manager are process-wide singletons that OptionsTests starts afresh: an add-in
    /// started by a test starts in an application domain of its own, its settings in a folder of the test's own.
    /// </summary>
    internal static class AddinDomain
    {
        public static T Run<T>(Func<T> job)
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "refactor-tests-" + Guid.NewGuid().ToString("N"));
            AppDomain domain = AppDomain.CreateDomain("older-addin", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("dataHome", dataHome);
                domain.SetData("job", job);
                domain.DoCallBack(RunJob<T>);
                return (T)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                if (Directory.Exists(dataHome))
                    Directory.Delete(dataHome, true);
            }
        }

        private static void RunJob<T>()
        {
            AppDomain current = AppDomain.CurrentDomain;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", (string)current.GetData("dataHome"));
            Environment.SetEnvironmentVariable("LOCALAPPDATA", (string)current.GetData("dataHome"));
            current.SetData("result", ((Func<T>)current.GetData("job"))());
        }
    }
}
