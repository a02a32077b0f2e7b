/*
 * Acts as a thin add-in that picks one of several plugin assemblies, loads it from its own folder
 * and hands most host callbacks on to an instance created from it by reflection. OnConnection
 * chooses the DLL from the kind of host object and the build number of the host's
 * SqlWorkbench.Interfaces.dll. It then creates the plugin's SsmsCommandTarget through a
 * parameterless constructor, hooks an AssemblyResolve handler and forwards OnConnection. Exec,
 * OnDisconnection and OnStartupComplete forward only after that instance exists, while QueryStatus
 * answers on its own. The resolve handler looks for dependencies in the add-in folder first and
 * caches what it loads by full name.
 */
using System;
using System.Collections.Generic;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using System.Reflection;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Diagnostics;

namespace SelsaRen.Debug.Ssms
{
    public class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget 
    {
        private static readonly Guid newCommandGuid = new Guid("c5bbab7b-c802-400e-bc12-aeee514739db");
        private static readonly Guid propertiesCommandGuid = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");
        private static readonly Guid serverTypeGuid = new Guid("8c91a03d-f9b4-46c0-a305-b5dcc79ff907");

        /// <summary>
        /// Holds the most recently constructed instance, set by the constructor and read through
        /// ActiveSsmsCommandTarget; it stays null until an instance is created.
        /// </summary>
        private static SsmsCommandTarget activeSsmsCommandTarget = null;

        public SsmsCommandTarget()
        {
            activeSsmsCommandTarget = this;
        }

        #region IDTCommandTarget methods

        public void Exec(string commandName, vsCommandExecOption executeOption, 
            ref object varIn, ref object varOut, ref bool handled)
        {
            // Nothing is forwarded before OnConnection has created the plugin instance. The
            // arguments are boxed into an array, so changes the plugin makes to varOut or handled
            // stay in that array.
            if (ssmsCommandTargetObject != null)
            {
                object[] oparams = { commandName, executeOption, varIn, varOut, handled };
                commandTargetType.InvokeMember("Exec",
                    BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, oparams);
            }
            // The host is therefore told the command was not handled, whatever the plugin did.
            handled = false;
        }

        public void OnAddInsUpdate(ref Array custom)
        {
         
        }

        #endregion

        #region IDTExtensibility2 methods

        static object syncRoot = new object();

        private object ssmsCommandTargetObject;
        private Control marshallingControl;
        private AddIn addInInst;

        private Assembly ssmsAsm;
        private Type commandTargetType;

        public void OnBeginShutdown(ref Array custom)
        {


        }

        public void TestMethod(Object application, ext_ConnectMode mode, object addininst, ref Array custom)
        {
            MessageBox.Show("DONE");
        }


        public object SsmsCommandTargetObject
        {
            get { return ssmsCommandTargetObject; }
            set { ssmsCommandTargetObject = value; }
        }

        public Assembly SsmsAsm
        {
            get { return ssmsAsm; }
            set { ssmsAsm = value; }
        }

        public Type CommandTargetType
        {
            get { return commandTargetType; }
            set { commandTargetType = value; }
        }

        AppDomain domain;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {

                
                string ssmsAsmName = "";
                // Plugin DLLs are looked for beside this add-in's own DLL, not in the host's
                // folder.
                string ssmsAsmPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
                this.addInInst = addInInst as AddIn;

                DTE2 dte2 = application as DTE2;
                
                // A host object that is not a DTE2 selects the 2008 plugin without any version
                // check.
                if (dte2 == null)
                {
                    ssmsAsmName = "SelsaRen.Debug.Ssms2008.dll";
                }
                else
                {
                    string SSMSAssemblyPath = Path.GetDirectoryName(Application.ExecutablePath);

                    // The build number tested below comes from SqlWorkbench.Interfaces.dll in the
                    // running executable's folder; if that file is missing, the exception lands in
                    // the catch block.
                    FileVersionInfo assemblyInfo = FileVersionInfo.GetVersionInfo(SSMSAssemblyPath + "\\" + "SqlWorkbench.Interfaces.dll");

                    // A build part above 3000 picks the service-pack plugin: build 4035 loads
                    // SelsaRen.Debug.Ssms.dll, while build 1600 loads SelsaRen.Debug.SsmsNoSp.dll.
                    if (assemblyInfo.FileBuildPart > 3000)  
                    {
                        ssmsAsmName = "SelsaRen.Debug.Ssms.dll";
                    }
                    else
                    {
                        ssmsAsmName = "SelsaRen.Debug.SsmsNoSp.dll";
                    }
                    
                }


                // LoadFile loads the plugin outside the normal probing context, so its own
                // references must be found through the AssemblyResolve handler hooked below.
                ssmsAsm = Assembly.LoadFile(ssmsAsmPath + @"\" + ssmsAsmName);

                // GetType and GetConstructor return null when the type or a public parameterless
                // constructor is missing, which surfaces as an exception caught below.
                commandTargetType = ssmsAsm.GetType("SelsaRen.Debug.Ssms.SsmsCommandTarget");

                ConstructorInfo constructorInfo = commandTargetType.GetConstructor(Type.EmptyTypes);

                ssmsCommandTargetObject = constructorInfo.Invoke(null);

                if (ssmsCommandTargetObject != null)
                {
                    object[] oparams = { application, connectMode, addInInst, custom };


                    // The handler is attached before the plugin's OnConnection runs, so
                    // dependencies it needs during start-up can be resolved; each call to
                    // OnConnection attaches it again.
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                    ssmsCommandTargetObject.GetType().InvokeMember("OnConnection",
                        BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, oparams);
                }

            }
            catch (Exception ex)
            {
                // Failures are shown and traced but not rethrown. The forwarding methods then act
                // only if the plugin instance was created before the failure.
                Utils.DisplayExceptionReporter(ex);

                Trace.TraceError(ex.Message);

            }
        }


        /// <summary>
        /// Name of the last assembly this handler tried to load. A nested request for the same name
        /// returns null instead of recursing. Because the field is not cleared, a repeat request
        /// for that name that is not cached also returns null.
        /// </summary>
        private string currentlyResolvingAssembly;

        private readonly string ipcChannelName = "SelsaRen SSMS";

        public string IpcChannelName
        {
            get { return ipcChannelName; }
        }


        public Control MarshallingControl
        {
            get { return marshallingControl; }
            set { marshallingControl = value; }
        }

        /// <summary>
        /// Cache of assemblies returned by CurrentDomain_AssemblyResolve, keyed by the full display
        /// name the runtime asked for.
        /// </summary>
        private Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();
        private Dictionary<string, Assembly> loadedDomainAssemblies = new Dictionary<string, Assembly>();

        private Assembly domain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            if (args.Name.Contains("Management.Reports"))
            {
                throw new Exception();
            }

            MessageBox.Show("Resolve Domain:" + args.Name);


            if (!loadedDomainAssemblies.ContainsKey(args.Name))
            {
                try
                {
                    Assembly asm = domain.Load(args.Name);

                    if (asm != null)
                    {
                        loadedDomainAssemblies.Add(args.Name, asm);
                    }

                    return asm;
                }
                catch (Exception)
                {
                    return null;
                }

            }
            else
            {
                return loadedDomainAssemblies[args.Name];
            }
        }

        private Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            
            // Names containing this text throw instead of returning null, so the load that raised
            // the event fails with this exception.
            if (args.Name.Contains("Management.Reports"))
            {
                throw new Exception();
            }

            if (!loadedAssemblies.ContainsKey(args.Name))
            {
                try
                {
                    if (currentlyResolvingAssembly == args.Name)
                    {
                        Trace.TraceWarning("Unable to resolve assembly {0}", currentlyResolvingAssembly);
                        return null;
                    }

                    currentlyResolvingAssembly = args.Name;
                    string candidatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), new AssemblyName(args.Name).Name + ".dll");
                    // A file in the add-in folder wins; otherwise the full name is passed to
                    // Assembly.Load, which probes the usual locations.
                    Assembly asm = File.Exists(candidatePath) ? Assembly.LoadFrom(candidatePath) : Assembly.Load(args.Name);

                    if (asm != null)
                    {
                        loadedAssemblies.Add(args.Name, asm);
                    }

                    return asm;
                }
                catch (Exception)
                {
                    // Any load failure becomes null, so the runtime reports its own failure to the
                    // code that needed the assembly.
                    return null;
                }

            }
            else
            {
                return loadedAssemblies[args.Name];
            }
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            if (ssmsCommandTargetObject != null)
            {
                object[] oparams = { disconnectMode, custom };
                ssmsCommandTargetObject.GetType().InvokeMember("OnDisconnection",
                    BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, oparams);

            }
        }

        public void OnStartupComplete(ref Array custom)
        {
            if (ssmsCommandTargetObject != null)
            {
                object[] oparams = { custom };
                ssmsCommandTargetObject.GetType().InvokeMember("OnStartupComplete",
                    BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, oparams);

            }
        }

        #endregion

        #region IDTCommandTarget methods

        /// <summary>
        /// Every command name is reported as supported and enabled without asking the plugin
        /// instance.
        /// </summary>
        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, 
            ref vsCommandStatus status, ref object commandText)
        {
            status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
        }

        #endregion

        /// <summary>
        /// Property to return the ActiveSsmsCommandTarget object 
        /// </summary>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            get { return activeSsmsCommandTarget; }
        }

        /// <summary>
        /// Same full type name that OnConnection looks up in the loaded plugin assembly.
        /// </summary>
        public static string SsmsCommandTargetNameSpace = "SelsaRen.Debug.Ssms.SsmsCommandTarget";

        public delegate void CloseConnectToDialogDialogDelegate();

        public delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string login,
            string password);

    }
}
