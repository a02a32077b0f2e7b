/*
 * Registers an async Visual Studio package that background-loads when no solution is open,
 * supplies a menu resource, and does no work during initialization.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualStudio.Shell;
using System.Threading.Tasks;

namespace SelsaRen.Common.Extensibility
{
    [
        PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true),
        InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400),
        ProvideMenuResource("Menus.ctmenu", 1),
        ProvideAutoLoad(UIContextGuids80.NoSolution, PackageAutoLoadFlags.BackgroundLoad)]
    [Guid("6298C024-7BC3-4B48-9DC2-C2DA8141DDC5")]
    public sealed class Stub2019 : AsyncPackage
    {
        public Stub2019() : base()
        { }

        protected override Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // Returns an already-completed task, so loading finishes at once without using the
            // cancellation token or reporting progress.
            return Task.FromResult<object>(null);
        }
    }
}
