/*
 * Registers a Visual Studio shell package that runs a separately supplied add-in inside SSMS and
 * offers it two dockable tool windows. Initialize builds a VsPackageLoader and passes it this
 * package, a new Addin and the SSMS IDE value. Close queries and tool window creation are then
 * forwarded to that loader. Each tool window shows a fill-docked Panel whose single child is
 * swapped through LocalContent.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


using Microsoft.VisualStudio.Shell;
using SelsaRen.Common.Extensibility;

namespace SelsaRen.SelsaRenSourceControl_Package
{
    static class GuidList
    {
        public const string guidSelsaRenSourceControl_PackagePkgString = "1f591e4e-2d76-4885-a38b-d5059578aff0";
        public const string guidSelsaRenSourceControl_PackageCmdSetString = "23468521-e8e1-434c-9990-baeba76c4bbe";

        /// <summary>
        /// Parsed once from the string constant, so the command set Guid and its string form always
        /// agree.
        /// </summary>
        public static readonly Guid guidSelsaRenSourceControl_PackageCmdSet = new Guid(guidSelsaRenSourceControl_PackageCmdSetString);
    }

    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid(GuidList.guidSelsaRenSourceControl_PackagePkgString)]
    [ProvideToolWindow(typeof(ToolWindowDynamic0))]
    [ProvideToolWindow(typeof(ToolWindowDynamic1))]
    public sealed class SelsaRenSourceControl_InstPackage : Package, ILocalServiceProvider
    {
        /// <summary>
        /// Stays null until Initialize runs, and QueryClose and OnToolWindowCreated dereference it,
        /// so Initialize must come first.
        /// </summary>
        private VsPackageLoader loader;
        public String Host { get { return "SSMS"; } }
        public String DllType { get { return "Inst"; } }
        /// <summary>
        /// Pipe-separated list of host version numbers, returned as one string.
        /// </summary>
        public String HostVersion { get { return "110|120|130|140|150"; } }
        public SelsaRenSourceControl_InstPackage() : base()
        { }

        protected override void Initialize()
        {
            // The loader is built and initialized before base.Initialize, so it is ready before
            // the base package setup runs.
            loader = new VsPackageLoader();
            loader.InitializeLoader(this, new SelsaRen.SourceControl.Addin.Addin(), SelsaRen.Common.Extensibility.Enums.IDE.SSMS);
            base.Initialize();
        }

        protected override int QueryClose(out bool canClose)
        {
            // An out parameter must be assigned before the method returns, so canClose gets a
            // default here.
            canClose = true;
            loader.QueryCloseLoader(out canClose);
            return base.QueryClose(out canClose);
        }

        public object GetServiceLocal(Type serviceType)
        { return GetService(serviceType); }

        public System.IServiceProvider GetSystemServiceProvider()
        { return this; }
    
        public void OnToolWindowCreated(object w) // called when the tool window is first created. The loaded DLL should set the content object of the window
        {
            loader.OnToolWindowCreated(w);
        }       
        
    }
    [Guid("5513D835-538E-41F8-BE39-B40120BD1FDB")]
    public class ToolWindowDynamic0 : ToolWindowPane
    {
        private Control m_content;
        public Control LocalContent
        {
            set
            {
                // Clearing first keeps at most one hosted control in the panel, and setting a new
                // control replaces the old one.
                m_content.Controls.Clear();
                value.Dock = DockStyle.Fill;
                m_content.Controls.Add(value);
            }
        }
        
        /// <summary>
        /// No service provider is passed to the base pane.
        /// </summary>
        public ToolWindowDynamic0() : base(null)
        {
            m_content = new Panel();
            m_content.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Hands this pane to the owning package, which forwards it to the loader.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            (Package as SelsaRenSourceControl_InstPackage).OnToolWindowCreated(this);
        }
        
        /// <summary>
        /// The shell hosts this panel as the window content, so it must exist from construction on.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window { get { return m_content; } }
    }
    [Guid("6590CC84-D46A-4064-8C6A-CB69DA7F50CF")]
    public class ToolWindowDynamic1 : ToolWindowPane
    {
        private Control m_content;
        public Control LocalContent
        {
            set
            {
                m_content.Controls.Clear();
                value.Dock = DockStyle.Fill;
                m_content.Controls.Add(value);
            }
        }
        
        /// <summary>
        /// Built the same way as ToolWindowDynamic0, but with its own Guid, so it is registered as
        /// a separate window.
        /// </summary>
        public ToolWindowDynamic1() : base(null)
        {
            m_content = new Panel();
            m_content.Dock = DockStyle.Fill;
        }

        public override void OnToolWindowCreated()
        {
            (Package as SelsaRenSourceControl_InstPackage).OnToolWindowCreated(this);
        }
        
        public override System.Windows.Forms.IWin32Window Window { get { return m_content; } }
    }
}
