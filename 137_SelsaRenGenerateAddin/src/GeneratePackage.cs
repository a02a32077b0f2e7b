// The package SSMS 2016 and later create for the Generate add-in; it hands a new Addin to 033's VsPackageLoader,
// with QueryClose handed on.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SelsaRen.Common.Extensibility;

namespace SelsaRen.Generate.Addin
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid("f7ec3648-dd68-4ee7-aad4-712fec7ae888")]
    public sealed class GeneratePackage : Package, ILocalServiceProvider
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
