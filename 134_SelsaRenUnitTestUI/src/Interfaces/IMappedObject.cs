/*
 * Declares handler delegates that receive the IMappedObject whose framework install or uninstall
 * was canceled.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    public delegate void OnInstallFrameworkCanceledEventHandler(IMappedObject obj);
    public delegate void OnUninstallFrameworkCanceledEventHandler(IMappedObject obj);
}
