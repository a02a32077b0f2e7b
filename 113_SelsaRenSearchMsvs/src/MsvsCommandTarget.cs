/*
 * Loads a Visual Studio version-specific implementation assembly when the add-in connects, and
 * forwards the host's add-in and command callbacks to an object created from it through
 * reflection. OnConnection picks a DLL from the DTE version prefix and loads it from this
 * assembly's directory. It then creates the type named by MSVS_COMMAND_TARGET_NAMESPACE, hooks
 * AssemblyResolve and forwards OnConnection to that object. Exec, OnDisconnection and
 * OnStartupComplete forward only when that object exists, and QueryStatus asks it for a DTE object
 * to decide whether commands are enabled. The resolve handler loads SelsaRen assemblies from the
 * install directory and caches them under a lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.UI;
using SelsaRen.Search;
using SelsaRen.Search.Local;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace SelsaRen.Search.Msvs
{
    /// <summary>
    /// Host-facing shim: the host talks to this type, while the real command logic lives in the
    /// object held in msvsCommandTargetObject, which is reached only by reflection.
    /// </summary>
    public class MsvsCommandTarget : IDTExtensibility2, IDTCommandTarget
    {
        /// <summary>
        /// Full type name looked up inside the loaded version-specific assembly, not in this one.
        /// It equals this class's own full name, so each version DLL must define a type with the
        /// same namespace and name.
        /// </summary>
        public static string MSVS_COMMAND_TARGET_NAMESPACE = "SelsaRen.Search.Msvs.MsvsCommandTarget";
        private const string FORUM_LINK = "http://forum.example/forum/default.asp";
        /// <summary>
        /// Overwritten by every constructor call, so ActiveMsvsCommandTarget returns the most
        /// recently constructed instance.
        /// </summary>
        private static MsvsCommandTarget activeMsvsCommandTarget;

        internal delegate void CloseConnectToDialogDialog();
        public delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string logOn, string password);

        private Control marshallingControl;
        private AddIn addInInst;

        /// <summary>
        /// Full name of the assembly the resolve handler is loading at the moment. A second request
        /// for the same name during that load returns null instead of recursing.
        /// </summary>
        private string currentlyResolvingAssembly;

        object msvsCommandTargetObject;
        Assembly msvsAsm;
        Type commandTargetType;
        /// <summary>
        /// Matched in IgnorableAssembly either as a case-insensitive prefix of the requested name
        /// or as "&lt;entry&gt;.dll" anywhere in it.
        /// </summary>
        readonly string[] ignorableAssemblies = 
            {   "Microsoft.SqlServer.ConnectionInfo.XmlSerializers",
                "Microsoft.SqlServer.Management.RegisteredServers.XmlSerializers",
                "Microsoft.SqlServer.Management.SDK.SqlStudio.XmlSerializers",
                "Microsoft.SqlServer.Management.Reports.XmlSerializers",
                "Microsoft.SqlServer.Management.SqlStudio.Explorer",
                "Microsoft.SqlServer.SqlEnum",
                "SelsaRen.Search.XmlSerializers"
            };

        /// <summary>
        /// Guards currentlyResolvingAssembly and loadedAssemblies, which the resolve handler reads
        /// and writes.
        /// </summary>
        readonly object m_resolvingLock = new object();
        readonly string ipcChannelName = "SelsaRen SSMS";
        /// <summary>
        /// Cache of resolved assemblies keyed by the exact display name from ResolveEventArgs.Name,
        /// so different display names for one assembly get separate entries.
        /// </summary>
        Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();

        public MsvsCommandTarget()
        {
            activeMsvsCommandTarget = this;
            LogHelper.LogInformation("SelsaRen Search add-in loaded. Initializing.");

        }

        /// <summary>
        /// Displays exception reporter form
        /// </summary>
        internal static void DisplayExceptionReporter(Exception ex)
        {
            // Passed as the error text, so the reporter receives an empty message and relies on
            // the exception itself.
            string szError = string.Empty;
            string szProductInfo = "Microsoft Visual Studio " + Application.ProductVersion;
            LogHelper.LogException("Reported Exception in MsvsCommandTarget.DisplayExceptionReporter();", ex);
            ErrorHandlingSupport.DisplayException(ex, false, szError, szProductInfo, null);
        }

        /// <summary>
        /// Forwards the command to the implementation object and reports any exception through the
        /// exception reporter instead of letting it reach the host. Handled is false on every
        /// return, including when no implementation object exists.
        /// </summary>
        public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            if (this.msvsCommandTargetObject != null)
            {
                // InvokeMember writes ref results into this array, not into the caller's
                // variables. Nothing is read back from it, so changes the callee makes to
                // VariantOut or Handled do not reach the host.
                var args = new object[] { CmdName, ExecuteOption, VariantIn, VariantOut, Handled };
                try
                {
                    commandTargetType.InvokeMember("Exec",
                        BindingFlags.InvokeMethod,
                        null,
                        msvsCommandTargetObject,
                        args,
                        CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error executing menu command {0};", CmdName), ex);
                    DisplayExceptionReporter(ex);
                }
            }
            Handled = false;
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        public object MsvsCommandTargetObject
        {
            get { return msvsCommandTargetObject; }
            set { msvsCommandTargetObject = value; }
        }

        public Assembly MsvsAsm
        {
            get { return msvsAsm; }
            set { msvsAsm = value; }
        }

        public Type CommandTargetType
        {
            get { return commandTargetType; }
            set { commandTargetType = value; }
        }

        /// <summary>
        /// Sets up forwarding. Until this succeeds, msvsCommandTargetObject stays null and the
        /// other forwarding methods do nothing.
        /// </summary>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            LogHelper.LogInformation("Search OnConnection invoked.");
            try
            {
                string versionFilename = string.Empty;
                // Both the version-specific DLL and any dependency found by the resolve handler
                // are looked up in this directory.
                string installDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                addInInst = AddInInst as AddIn;

                var dteObj = Application as DTE2;

                if (dteObj != null)
                {
                    // Ordinal prefix test on the DTE version string. "12." and "11." both map to
                    // the 2012 DLL; for example "10.0" selects SelsaRen.Search.Msvs2010.dll.
                    if (dteObj.Version.StartsWith("12.", StringComparison.Ordinal))
                    {
                        versionFilename = "SelsaRen.Search.Msvs2012.dll";
                    }
                    else if (dteObj.Version.StartsWith("11.", StringComparison.Ordinal))
                    {
                        versionFilename = "SelsaRen.Search.Msvs2012.dll";
                    }
                    else if (dteObj.Version.StartsWith("10.", StringComparison.Ordinal))
                    {
                        versionFilename = "SelsaRen.Search.Msvs2010.dll";
                    }
                    else if (dteObj.Version.StartsWith("9.", StringComparison.Ordinal))
                    {
                        versionFilename = "SelsaRen.Search.Msvs2008.dll";
                    }
                    else if (dteObj.Version.StartsWith("8.", StringComparison.Ordinal))
                    {
                        versionFilename = "SelsaRen.Search.Msvs.dll";
                    }
                    else
                    {
                        // An unrecognized version such as "14.0" shows this message and returns
                        // before anything is loaded, so every later forwarding call is skipped.
                        // The RTL flags are added only when the current UI culture reads right to
                        // left.
                        MessageBox.Show("Unknown version of MSVS: " + dteObj.Version, "SelsaRen Search", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                            CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0);
                        return;
                    }
                }

                LogHelper.LogInformation(string.Format("Using {0}", versionFilename));

                MsvsAsm = Assembly.LoadFile(Path.Combine(installDir, versionFilename));

                CommandTargetType = MsvsAsm.GetType(MSVS_COMMAND_TARGET_NAMESPACE);

                // Requires a public parameterless constructor. If none exists, GetConstructor
                // returns null, the Invoke call throws, and the catch below logs the failure.
                System.Reflection.ConstructorInfo ci = CommandTargetType.GetConstructor(Type.EmptyTypes);
                MsvsCommandTargetObject = ci.Invoke(null);

                if (msvsCommandTargetObject != null)
                {
                    // Arguments are passed in the order of IDTExtensibility2.OnConnection so the
                    // target's method binds to them.
                    object[] args = { Application, ConnectMode, AddInInst, custom };

                    // capture resolution of non-GAC assembly
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                    commandTargetType.InvokeMember("OnConnection", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. The add-in stays loaded, and any fields set before the
                // exception keep their values.
                LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Exception on MsvsCommandTargetLoader.OnConnection:"), ex);

            }
        }

        /// <summary>
        /// Returns true for names the handler must leave to the runtime: null or empty names, any
        /// name without "selsaren", satellite resource requests (".resources, "), the listed name
        /// fragments, and the generated serializer and SQL Server assemblies in
        /// ignorableAssemblies. Comparison is case-insensitive.
        /// </summary>
        private bool IgnorableAssembly(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                return true;
            }

            string lower = assemblyName.ToLowerInvariant();
            if (!lower.Contains("selsaren")) return true;
            else if (lower.Contains(".resources, ")) return true;
            else if (lower.Contains(".version.")) return true;
            else if (lower.Contains(".profile.")) return true;
            else if (lower.Contains(".complete.")) return true;
            else if (lower.Contains(".refactor.")) return true;
            else if (lower.Contains(".redgate.")) return true;

            foreach (var ignore in ignorableAssemblies)
            {
                string lowerAssembly = ignore.ToLowerInvariant();
                // A match is either a name that starts with the listed assembly name or a string
                // containing "<name>.dll". For example, "SelsaRen.Search.XmlSerializers,
                // Version=..." starts with a listed entry and is ignored.
                if (lower.StartsWith(lowerAssembly, StringComparison.OrdinalIgnoreCase)
                    || lower.Contains(string.Format(CultureInfo.InvariantCulture, "{0}.dll", lowerAssembly)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles AssemblyResolve for the whole AppDomain. Returning null leaves the request
        /// unresolved by this handler.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var assemblyName = args.Name;
            if (IgnorableAssembly(assemblyName))
            {
                return null;
            }

            lock (m_resolvingLock)
            {
                // A cache hit skips loading and returns the assembly stored on the first
                // successful resolve.
                if (!loadedAssemblies.ContainsKey(assemblyName))
                {
                    // The lock is re-entrant for the same thread. If Assembly.Load below raises
                    // AssemblyResolve again for the same name, execution reaches this check and
                    // returns null rather than recursing without end.
                    if (currentlyResolvingAssembly == assemblyName)
                    {
                        LogHelper.LogWarning(string.Format(CultureInfo.InvariantCulture, "Unable to resolve assembly '{0}';", assemblyName));
                        return null;
                    }

                    try
                    {
                        currentlyResolvingAssembly = assemblyName;

                        string candidatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), new AssemblyName(assemblyName).Name + ".dll");
                        Assembly loadedAssembly = File.Exists(candidatePath) ? Assembly.LoadFrom(candidatePath) : Assembly.Load(assemblyName);

                        if (loadedAssembly != null)
                        {
                            // Only non-null results are cached, so a failed name is attempted
                            // again on its next request.
                            loadedAssemblies.Add(assemblyName, loadedAssembly);
                        }
                        else
                        {
                            LogHelper.LogWarning(string.Format(CultureInfo.InvariantCulture, "Unable to load assembly '{0}'", assemblyName));
                        }

                        return loadedAssembly;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", assemblyName), ex);
                        return null;
                    }
                    finally
                    {
                        // Cleared in finally so that a failed or thrown load does not make later
                        // requests for the same name look recursive.
                        currentlyResolvingAssembly = null;
                    }
                }

                return loadedAssemblies[assemblyName];
            }
        }

        /// <summary>
        /// Unlike Exec, this forwards without a try/catch, so an exception from the target
        /// propagates to the host.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            LogHelper.LogInformation("Search OnDisconnection invoked.");
            if (msvsCommandTargetObject != null)
            {
                object[] args = { RemoveMode, custom };
                msvsCommandTargetObject.GetType().InvokeMember("OnDisconnection", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
            }
        }

        public void OnStartupComplete(ref System.Array custom)
        {
            LogHelper.LogInformation("Search OnStartupComplete invoked.");
            if (msvsCommandTargetObject != null)
            {
                object[] args = new object[] { custom };
                msvsCommandTargetObject.GetType().InvokeMember("OnStartupComplete", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reports every command as supported but enables it only when the implementation object
        /// returns a DTE2 from its GetDteObject property.
        /// </summary>
        public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
        {
            DTE2 dteObj = null;
            bool enable = false;

            StatusOption = vsCommandStatus.vsCommandStatusSupported;

            if (msvsCommandTargetObject != null)
            {
                dteObj = msvsCommandTargetObject.GetType().InvokeMember("GetDteObject", BindingFlags.GetProperty, null, msvsCommandTargetObject, null, CultureInfo.InvariantCulture) as DTE2;
            }

            if (dteObj == null)
            {
                LogHelper.LogWarning("MsvsCommandTargetLoader.QueryStatus: Unable to enable menu commands: no DTE object found.");
                return;
            }

            enable = true;

            if (enable)
            {
                StatusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
                // Context commands on versions starting "9.", "10." or "11." walk five levels of
                // the UI hierarchy of the window with this GUID. Each selected item overwrites the
                // status, so the last selected item in depth-first order decides. A selection at
                // level 1 or 3 leaves the command supported but disabled, while one at level 2, 4
                // or 5 enables it. For example, a selected level-2 item with no later selected
                // item gives enabled. Versions starting "12." skip the walk and stay enabled.
                if (CmdName.Contains("Context"))
                {
                    if (dteObj.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase) ||
                        dteObj.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase) ||
                        dteObj.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase))
                    {
                        Window w = dteObj.Windows.Item("{74946827-37A0-11D2-A273-00C04F8EF4FF}");
                        UIHierarchy uih = (UIHierarchy)w.Object;
                        foreach (UIHierarchyItem uih1 in uih.UIHierarchyItems)
                        {
                            if (uih1.IsSelected) { StatusOption = vsCommandStatus.vsCommandStatusSupported; }
                            foreach (UIHierarchyItem uih2 in uih1.UIHierarchyItems)
                            {
                                if (uih2.IsSelected) { StatusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported; }
                                foreach (UIHierarchyItem uih3 in uih2.UIHierarchyItems)
                                {
                                    if (uih3.IsSelected) { StatusOption = vsCommandStatus.vsCommandStatusSupported; }
                                    foreach (UIHierarchyItem uih4 in uih3.UIHierarchyItems)
                                    {
                                        if (uih4.IsSelected) { StatusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported; }
                                        foreach (UIHierarchyItem uih5 in uih4.UIHierarchyItems)
                                        {
                                            if (uih5.IsSelected) { StatusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gives static code access to the last constructed add-in instance; it is null before any
        /// construction.
        /// </summary>
        public static MsvsCommandTarget ActiveMsvsCommandTarget
        {
            get { return activeMsvsCommandTarget; }
        }

        public string IpcChannelName
        {
            get { return ipcChannelName; }
        }

        public Control MarshallingControl
        {
            get
            {
                return this.marshallingControl;
            }
            set
            {
                this.marshallingControl = value;
            }
        }
    }
}
