/*
 * Declares the ConfigurationUpgraderFromBetaToR1 class alongside the other upgrade types in this
 * namespace.
 */
using SelsaRen.Comply.Installer.Installation.Extensions;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;
using RemEx;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    public class ConfigurationUpgraderFromBetaToR1
    {
    }
}
