// The package SSMS 2016 and later create for the autocomplete add-in, like 118's package: it hands a new Addin to
// 033's VsPackageLoader, with QueryClose and the add-in's two tool windows handed on.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SelsaRen.Common.Extensibility;

namespace SelsaRen.Complete.Addin
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid("25a830c9-0ff9-4011-ab8d-0db04ebf3da4")]
    [ProvideToolWindow(typeof(CodeStructureToolWindow))]
    [ProvideToolWindow(typeof(TabNavigationToolWindow))]
    public sealed class CompletePackage : Package, ILocalServiceProvider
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

        public void OnToolWindowCreated(object w)
        {
            loader.OnToolWindowCreated(w);
        }
    }

    [Guid("BD93BB06-664E-439C-A266-AD4E3C4D40F8")]
    public class CodeStructureToolWindow : ToolWindowPane
    {
        public CodeStructureToolWindow() : base(null)
        { }

        public override void OnToolWindowCreated()
        {
            (Package as CompletePackage).OnToolWindowCreated(this);
        }
    }

    [Guid("E407D854-F401-40ED-BD7C-E620C7EDED0F")]
    public class TabNavigationToolWindow : ToolWindowPane
    {
        public TabNavigationToolWindow() : base(null)
        { }

        public override void OnToolWindowCreated()
        {
            (Package as CompletePackage).OnToolWindowCreated(this);
        }
    }
}
