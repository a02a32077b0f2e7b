/*
 * Pairs an installed application with the update information downloaded for it; the controller
 * keeps one only when that information offers a patch or a release.
 */
namespace SelsaRen.Updater.Core.Classes
{
    public class AvailableVersion
    {
        public AvailableVersion(InstalledApplication installedApplication)
        {
            InstalledApplication = installedApplication;
        }

        public InstalledApplication InstalledApplication
        {
            get;
        }

        public UpdateInfo UpdateInfo
        {
            get;
            set;
        }
    }
}
