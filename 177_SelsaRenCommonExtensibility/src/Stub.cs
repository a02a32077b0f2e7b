/*
 * Registers a Visual Studio package with a menu resource that auto-loads when no solution is open;
 * initialization and close queries only defer to the base Package.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.CompilerServices;

namespace SelsaRen.Common.Extensibility
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]

    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    [Guid(GuidList.guidStubAddin_PackagePkgString)]
    public sealed class Stub : Package
    {
        #region Package Members
        public Stub()
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override int QueryClose(out bool canClose)
        {
            return base.QueryClose(out canClose);
        }

        #endregion
    }
}
