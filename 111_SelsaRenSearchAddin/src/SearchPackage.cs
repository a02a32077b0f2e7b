// The package SSMS 2016 and later create for the search add-in, like 118's
// package: it hands a new Addin to 033's VsPackageLoader, with QueryClose handed on.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SelsaRen.Common.Extensibility;

namespace SelsaRen.Search.Addin
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid("c5fcbbd7-b23f-4cac-8eaa-e54b9c76cdc6")]
    public sealed class SearchPackage : Package, ILocalServiceProvider
    {
        private VsPackageLoader loader;

        protected override void Initialize()
        {
            loader = new VsPackageLoader();
            loader.InitializeLoader(this, new Addin(), SelsaRen.Common.Extensibility.Enums.IDE.SSMS);
            base.Initialize();
        }

        protected override int QueryClose(out bool canClose)
        {
            loader.QueryCloseLoader(out canClose);
            return base.QueryClose(out canClose);
        }

        public object GetServiceLocal(Type serviceType)
        { return GetService(serviceType); }

        public System.IServiceProvider GetSystemServiceProvider()
        { return this; }
    }
}
