/*
 * Options for the Uninstall verb reuse the base class's installer settings and only set the
 * install type to Uninstall, with no component selection and no extra validation.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    public class UninstallOptions : BaseOptions
    {
        public UninstallOptions()
        {
        }

        public override InstallerOptions GetInstallerOptions()
        {
            var options = base.GetInstallerOptions();
            
            options.InstallType = InstallType.Uninstall;
            
            return options;
        }
    }
}
