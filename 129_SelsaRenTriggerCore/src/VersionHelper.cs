/*
 * Holds which host application the code runs in, set through SetHostApplication. Standalone and
 * Integrated are always opposite, and until a host is set the field holds the enum's default
 * value.
 */
namespace SelsaRen.Trigger.Core
{
    public class VersionHelper
    {
        private static HostApplication s_hostApplication;
        public static bool Integrated
        {
            get { return IsValreVioStandalone() == false; }
        }

        public static bool Standalone
        {
            get { return IsValreVioStandalone(); }
        }

        public static bool IsValreVioStandalone()
        {
            return s_hostApplication == HostApplication.Standalone;
        }

        public static void SetHostApplication(HostApplication host)
        {
            s_hostApplication = host;
        }
    }
}
