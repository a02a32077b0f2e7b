/*
 * Registers a Visual Studio async package with its menu resource and product details. The package
 * loads in the background in the empty-solution context and does nothing when it is initialized.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SelsaRen.Common.Extensibility
{
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad(UIContextGuids80.EmptySolution, PackageAutoLoadFlags.BackgroundLoad)]
    [Guid(GuidList.guidStubAddin_PackagePkgString)]
    public sealed class Stub2019 : AsyncPackage
    {
        public Stub2019() : base()
        {
        }

        protected override Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // Returns a task that has already completed, so initialization finishes at once
            // without switching to the UI thread or asking for any services.
            return Task.FromResult<object>(null);
        }
    }
}
