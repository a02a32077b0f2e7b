using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SelsaRen.Common.UI;

using EnvDTE;
using EnvDTE80;
using Extensibility;
using System.ComponentModel;

using SelsaRen.Refactor.Msvs.Properties;



namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// The MSVS static host side - receives command notifications from MSVS and dispatches them to the non statically loaded MSVS code.
    /// </summary>
    public class MsvsCommandTarget : IDTExtensibility2, EnvDTE.IDTCommandTarget
    {        
        #region Delegate section

        /// <summary>
        /// Asynchronous call of ConnectToServerDelegate from Query Editor.
        /// </summary>
        public delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string logOn, string password);

        internal delegate void CloseConnectToDialogDialog();
        #endregion

        private const string FORUM_LINK = "http://www.forum.example/forum/default.asp";

        /// <summary>
        /// Command target object to which execution of API commands is delegated - from MSVS; used to invoke API with new objects.
        /// </summary>        
        private static MsvsCommandTarget activeMsvsCommandTarget = null;
        private Control marshallingControl = null;

        /// <summary>
        /// Add-In object instance.
        /// </summary>
        private AddIn addInInst = null;

        /// <summary>
        /// Symbol used to track the assembly currently being loaded.
        /// </summary>
        private string currentlyResolvingAssembly = null;
               
        /// <summary>
        /// Secondary command target object.
        /// </summary>
        private object msvsCommandTargetObject = null;

        /// <summary>
        /// Secondary command library assembly.
        /// </summary>
        private Assembly msvsAsm = null;

        /// <summary>
        /// Secondary command target class from the libarry assembly.
        /// </summary>
        private Type commandTargetType = null;

        /// <summary>
        /// list of assemblies not to be loaded (helps with memory usage)
        /// </summary>
        private readonly string[] ignorableAssemblies = { "Microsoft.SqlServer.ConnectionInfo.XmlSerializers",
                                                          "Microsoft.SqlServer.Management.RegisteredServers.XmlSerializers",
                                                          "Microsoft.SqlServer.Management.SDK.SqlStudio.XmlSerializers",
                                                          "Microsoft.SqlServer.Management.Reports.XmlSerializers",
                                                          "Microsoft.SqlServer.Management.SqlStudio.Explorer",
                                                           "Microsoft.SqlServer.SqlEnum",                                                                                                                      
                                                           "SelsaRen.Refactor.XmlSerializers"                                                          
                                                          };


        
        private readonly object m_resolvingLock = new object();

        private readonly String ipcChannelName = "SelsaRen SSMS";


        
        private Dictionary<string, Assembly> loadedAssemblies =
                      new Dictionary<string, Assembly>();


        /// <summary>
        /// Invoked by MSVS upon add-in loading.
        /// </summary>
        public MsvsCommandTarget()
        {
            // The most recently constructed instance becomes the one returned by
            // ActiveMsvsCommandTarget.
            MsvsCommandTarget.activeMsvsCommandTarget = this;

            LogHelper.LogInformation("SelsaRen Refactor add-in loaded. Initializing.");
        }

        /// <summary>
        /// Displays an exception reporter for the passed on exception.
        /// </summary>
        /// <param name="ex">The exception here</param>
        internal static void DisplayExceptionReporter(Exception ex)
        {

            // get the version
            string version = string.Empty;
            string applicationName = "Microsoft Visual Studio " + Application.ProductVersion;
            LogHelper.LogException("Reported Exception in MsvsCommandTarget.DisplayExceptionReporter();", ex);

            // Allows SelsaRen.Common.ExceptionReporter to handle an exception from another managed application domain without termination.
            SelsaRen.Common.UI.ErrorHandlingSupport.AllowTerminateApplication = false;
            
            // Notify scripter if not notified
            SelsaRen.Common.UI.ErrorHandlingSupport.DisplayException(ex, true,
                                                                    version, FORUM_LINK, applicationName);
            
        }

        #region IDTCommandTarget implementation
        /// <summary>
        /// IDTCommandTarget implementation - invoked by MSVS to execute a command specified on Add-In.
        /// Delegated to the secondary command target.
        /// </summary>
        /// <param name="CmdName">Command name.</param>
        /// <param name="ExecuteOption">Option.</param>
        /// <param name="VariantIn">Variable input.</param>
        /// <param name="VariantOut">Variable output.</param>
        /// <param name="Handled">True, if handled.</param>
        public void Exec(string CmdName, vsCommandExecOption ExecuteOption,
                         ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            if (null != msvsCommandTargetObject)
            {
                // Arguments are boxed into an array, so changes the secondary Exec makes to
                // VariantOut or Handled do not reach the ref parameters here.
                object[] args = { CmdName, ExecuteOption, VariantIn, VariantOut, Handled };

                try
                {
                    commandTargetType.InvokeMember("Exec", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    
                    string msg = string.Format(CultureInfo.InvariantCulture, "Error executing menu command {0};", CmdName);
                    LogHelper.LogException(msg, e);

                    // Exceptions from the secondary target are reported to the user here rather
                    // than passed back to the host.
                    MsvsCommandTarget.DisplayExceptionReporter(e);
                }
            }
            // Handled is always reported as false to the host, whatever the secondary target did,
            // and also when no secondary target is loaded.
            Handled = false;
        }

        #endregion

        #region IDTExtensibility2 implementation
        /// <summary>
        /// IDTExtensibility2 implementation - invoked when loading add-in - unused.
        /// </summary>
        /// <param name="custom">Custom parameter - unused.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// IDTExtensibility2 implementation - invoked when loading add-in - unused.
        /// </summary>
        /// <param name="custom">Custom parameter - unused.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Secondary command target.
        /// </summary>
        public object MsvsCommandTargetObject
        {
            get
            {
                return msvsCommandTargetObject;
            }
            set
            {
                msvsCommandTargetObject = value;
            }
        }

        /// <summary>
        /// Secondary command library assembly.
        /// </summary>
        public Assembly MsvsAsm
        {
            get
            {
                return msvsAsm;
            }
            set
            {
                msvsAsm = value;
            }
        }

        
        /// <summary>
        /// The secondary command target type.
        /// </summary>
        public Type CommandTargetType
        {
            get
            {
                return commandTargetType;
            }
            set
            {
                commandTargetType = value;
            }
        }      
        

        /// <summary>
        /// IDTExtensibility2 implementation - 
        /// Invoked when loading Add-In; the secondary class, method name and invocation parameters are resolved from here.
        /// </summary>
        /// <param name="Application">Application instance.</param>
        /// <param name="ConnectMode">Connect mode.</param>
        /// <param name="AddInInst">The add-in instance.</param>
        /// <param name="custom">Custom parameter.</param>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst,
                                 ref Array custom)
        {
            LogHelper.LogInformation("Refactor OnConnection invoked.");

            try
            {
                string assemblyName = string.Empty;                                
                string assemblyFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                
                addInInst = AddInInst as AddIn;

                DTE2 rCurrentDte = Application as DTE2;

                // When Application is not a DTE2, assemblyName stays empty and Path.Combine yields
                // the folder itself, so LoadFile throws and the catch below logs it.
                if (rCurrentDte != null)
                {
                    // Versions 12.x and 11.x both map to the same 2012 library; any new editor
                    // version needs a branch here or it falls into the error path.
                    if (rCurrentDte.Version.StartsWith("12.", StringComparison.Ordinal))
                    {
                        assemblyName = "SelsaRen.Refactor.Msvs2012.dll";                        
                    }
                    else if (rCurrentDte.Version.StartsWith("11.", StringComparison.Ordinal))
                    {
                        assemblyName = "SelsaRen.Refactor.Msvs2012.dll";                        
                    }
                    else if (rCurrentDte.Version.StartsWith("10.", StringComparison.Ordinal))
                    {
                        assemblyName = "SelsaRen.Refactor.Msvs2010.dll";                        
                    }
                    else if (rCurrentDte.Version.StartsWith("9.", StringComparison.Ordinal))
                    {
                        assemblyName = "SelsaRen.Refactor.Msvs2008.dll";                        
                    }
                    else if (rCurrentDte.Version.StartsWith("8.", StringComparison.Ordinal))
                    {
                        assemblyName = "SelsaRen.Refactor.Msvs.dll";
                    }
                    else
                    {
                        // Should never get here.
                        MessageBox.Show("Unknown version of MSVS: " + rCurrentDte.Version, "SelsaRen Refactor",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                        CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft
                                            ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                                            : (MessageBoxOptions)0);

                        // Returning here leaves msvsCommandTargetObject null, so Exec,
                        // QueryStatus, OnStartupComplete and OnDisconnection all become no-ops for
                        // this session.
                        return;
                    }
                }

                LogHelper.LogInformation(string.Format("Using {0}", assemblyName));
                // The implementation library is loaded by file path from this add-in's own folder,
                // so it must be deployed next to this assembly; a missing file throws and is only
                // logged by the catch below, leaving the add-in inert.
                msvsAsm = System.Reflection.Assembly.LoadFile(Path.Combine(assemblyFolder, assemblyName));
                // The type name is a fixed full name; every versioned library must expose a public
                // class with exactly this name and a parameterless constructor, or GetType or
                // GetConstructor returns null and the following line throws.
                commandTargetType = msvsAsm.GetType(MSVS_COMMAND_TARGET_NAMESPACE);

                ConstructorInfo rCommandTargetCtor = commandTargetType.GetConstructor(Type.EmptyTypes);
                msvsCommandTargetObject = rCommandTargetCtor.Invoke(null);
                if (null != msvsCommandTargetObject)
                {

                    object[] args = { Application, ConnectMode, AddInInst, custom };

                    // The resolve handler is hooked before forwarding OnConnection so that product
                    // assemblies the implementation library pulls in during its own start-up can
                    // already be resolved.
                    AppDomain.CurrentDomain.AssemblyResolve += 
                               new ResolveEventHandler(CurrentDomain_AssemblyResolve);


                    // Arguments are passed by value in an array, so a change the secondary target
                    // makes to custom is not copied back to the caller.
                    commandTargetType.InvokeMember("OnConnection", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Exception on MsvsCommandTargetLoader.OnConnection:"), ex);
            }

        }


        /// <summary>
        /// Returns true for names this handler must not try to resolve: empty names, anything
        /// without "selsaren" in it, satellite resource assemblies, names with the listed dotted
        /// markers, and the names in ignorableAssemblies matched as a prefix or as
        /// "&lt;name&gt;.dll" anywhere in the name.
        /// </summary>
        private bool IgnorableAssembly(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
                return true;

            string lowerName = assemblyName.ToLowerInvariant();

            // It's not one of the product's assemblies
            if (!lowerName.Contains("selsaren"))
                return true;

            // Satellite resource lookups go to the framework's own probing; for example
            // "SelsaRen.Refactor.resources, Culture=de" is skipped.
            if (lowerName.Contains(".resources, "))
                return true;

            if (lowerName.Contains(".version."))
                return true;

            if (lowerName.Contains(".profile."))
                return true;

            if (lowerName.Contains(".complete."))
                return true;

            if (lowerName.Contains(".redgate."))
                return true;

            foreach (string ignorableName in ignorableAssemblies)
            {
                string checkAgainst = ignorableName.ToLowerInvariant();

                if (lowerName.StartsWith(checkAgainst, StringComparison.OrdinalIgnoreCase) ||
                    lowerName.Contains(string.Format(CultureInfo.InvariantCulture, "{0}.dll", checkAgainst)))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Resolves product assemblies by full display name and caches the result per name, so
        /// repeated requests return the same Assembly instance.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string assemblyName = args.Name;

            // Check if this is one of the dependency assemblies that don't need to be loaded
            if (IgnorableAssembly(assemblyName))
                return null;

            // The lock serialises resolution so the cache and the re-entrancy marker are not
            // changed by two threads at once.
            lock (m_resolvingLock)
            {
                // check to make sure we haven't already loaded this.
                if (!loadedAssemblies.ContainsKey(assemblyName))
                {

                    // hmm - will we be able to find it by another name?
                    // no? give up (this would mean we haven't implemented a particular version)
                    if (currentlyResolvingAssembly == assemblyName)
                    {

                        string msg = string.Format(CultureInfo.InvariantCulture, "Unable to resolve assembly '{0}';", assemblyName);
                        LogHelper.LogWarning(msg);

                        return null;
                    }

                    // find it another way
                    try
                    {
                        currentlyResolvingAssembly = assemblyName;
                        // A null result is returned without caching, so a later request for the
                        // same name tries again.
                        string candidatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), new AssemblyName(assemblyName).Name + ".dll");
                        Assembly asm = File.Exists(candidatePath) ? Assembly.LoadFrom(candidatePath) : Assembly.Load(assemblyName);

                        if (asm != null)
                        {
                            loadedAssemblies.Add(assemblyName, asm);
                        }
                        else
                        {
                            string msg = string.Format(CultureInfo.InvariantCulture, "Unable to load assembly '{0}'", assemblyName);
                            LogHelper.LogWarning(msg);
                        }

                        return asm;
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", assemblyName);
                        LogHelper.LogException(msg, ex);
                        return null;
                    }
                    finally
                    {
                        // The marker is cleared on every exit path so a later, unrelated request
                        // for the same name is not mistaken for recursion.
                        currentlyResolvingAssembly = null;
                    }
                }
                else
                {
                    return loadedAssemblies[assemblyName];
                }
            }
        }


       

        /// <summary>
        /// IDTExtensibility2 implementation - invoked when unloading Add-In; the secondary target is notified.
        /// </summary>
        /// <param name="RemoveMode">Disconnect mode.</param>
        /// <param name="custom">Custom parameter.</param>
        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            LogHelper.LogInformation("Refactor OnDisconnection invoked.");


            if (msvsCommandTargetObject != null)
            {
                object[] args = { RemoveMode, custom };
                // Both this and OnStartupComplete dispatch through the runtime type of the object
                // rather than commandTargetType; the two are the same when the object came from
                // OnConnection.
                msvsCommandTargetObject.GetType().InvokeMember("OnDisconnection", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
            }
        }

            
        /// <summary>
        /// IDTExtensibility2 implementation - invoked after all add-ins are loaded. 
        /// Secondary target is notified.
        /// </summary>
        /// <param name="custom">Custom parameter.</param>
        public void OnStartupComplete(ref Array custom)
        {
            LogHelper.LogInformation("Refactor OnStartupComplete invoked.");

            if (msvsCommandTargetObject != null)
            {
                object[] args = { custom };
                msvsCommandTargetObject.GetType().InvokeMember("OnStartupComplete", BindingFlags.InvokeMethod, null, msvsCommandTargetObject, args, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// IDTCommandTarget implementation - invoked by MSVS to determine if a command is currently supported.
        /// Executed internamy to enable the Add-In menu.
        /// </summary>
        /// <param name="cmdName">Command name.</param>
        /// <param name="neededText">Status text needed.</param>
        /// <param name="statusOption">Returned status.</param>
        /// <param name="commandText">Returned Command Text.</param>        
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText,
                                ref vsCommandStatus statusOption, ref object commandText)
        {
            DTE2 dte = null;

            // Show the context menu only if refactoring is enabled
            bool enableContextMenu = false;

            // Commands start as supported but disabled; they are only enabled once a DTE object is
            // obtained from the secondary target.
            statusOption = vsCommandStatus.vsCommandStatusSupported;

            // Retrieve the DTE object from the client variable.
            if (msvsCommandTargetObject != null)
                dte = msvsCommandTargetObject.GetType().InvokeMember("GetDteObject",
                                                      BindingFlags.GetProperty, null, msvsCommandTargetObject,
                                                      null, CultureInfo.InvariantCulture) as DTE2;

            // Check if DTE object was retrieved.
            if (dte == null)
            {
                LogHelper.LogWarning("MsvsCommandTargetLoader.QueryStatus: Unable to enable menu commands: no DTE object found.");
                return;
            }

            //if context menu needed - Do it.
            enableContextMenu = true;

            if (enableContextMenu == true)
            {
                statusOption = vsCommandStatus.vsCommandStatusSupported |
                               vsCommandStatus.vsCommandStatusEnabled;

                /* Conection
                 * | Databases
                 * | | System Databases
                 * | | | AdventureWorks
                 * | | | | Database Diagrams
                 * | | | | Tables <--
                 * | | | | Views
                 * | | | | Functions
                 * | | | | Stored Procedures
                 * | | | | Roles
                 * | | | | | Table Objects
                 * | | | | | | Referenced Tables <--
                 */

                if (cmdName.Contains("Context"))
                {
                    // The Object Explorer walk below is only done for versions 10.x and 11.x; for
                    // other versions context commands stay enabled for every selection.
                    if (dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase) ||
                        dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase))
                    {
                        // This GUID selects the tool window whose Object property is cast to
                        // UIHierarchy; the walk assumes the nesting shown in the tree sketch
                        // above.
                        Window wOpenedObjectExplorer = dte.Windows.Item("{74946827-37A0-11D2-A273-00C04F8EF4FF}");
                        UIHierarchy objectExplorer = (UIHierarchy)wOpenedObjectExplorer.Object;

                        foreach (UIHierarchyItem expItem in objectExplorer.UIHierarchyItems)
                        {
                            // Iterate thru "Databases"
                            foreach (UIHierarchyItem dbItem in expItem.UIHierarchyItems)
                            {
                                // Iterate thru "System Databases"
                                foreach (UIHierarchyItem sysDBItem in dbItem.UIHierarchyItems)
                                {
                                    // Iterate thru "AdventureWorks", ...
                                    foreach (UIHierarchyItem selDBItem in sysDBItem.UIHierarchyItems)
                                    {
                                        if (selDBItem.IsSelected)
                                        {
                                            // The status is decided from the parent node name, for
                                            // example "Tables", not from the selected node's own
                                            // name, and a later selected node in the walk
                                            // overwrites an earlier result.
                                            statusOption = GetCommandStatusForSubObject(cmdName, sysDBItem.Name, false);
                                        }

                                        // Iterate thru the sub items of the selected node
                                        foreach (UIHierarchyItem selTableViewFuncSP in selDBItem.UIHierarchyItems)
                                        {
                                            // Selected explorer item is one of the sub items
                                            if (selTableViewFuncSP.IsSelected)
                                            {
                                                // A selected child of an object uses the sub-item
                                                // rules, which enable only Smart Rename and Change
                                                // Parameters for the four object folders.
                                                statusOption = GetCommandStatusForSubObject(cmdName, sysDBItem.Name, true);
                                            }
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
        /// For a given command, is the sub item enabled or disabled
        /// </summary>
        /// <param name="cmdName">the menu item being opened</param>
        /// <param name="subitemName">the name of the object</param>
        /// <param name="isSubItem">true, if the selected node is a sub item of the object</param>
        /// <returns>The command status.</returns>
        public vsCommandStatus GetCommandStatusForSubObject(string cmdName, string subitemName, bool isSubItem)
        {
            // For a folder node, each command is enabled only for the folder kinds it can act on,
            // marked unsupported for the others, and left supported but disabled for any other
            // name.
            if (isSubItem == false)
            {
                 // The tests use Contains, so order matters when one command name could contain
                 // another.
                 if (cmdName.Contains("SplitTableContext"))
                {
                    switch (subitemName)
                    {
                        case "Tables":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        case "Views":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }

                // SmartRenameContext
                else if (cmdName.Contains("SmartRenameContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }


                // AddSurrogateKeyContext
                else if (cmdName.Contains("AddSurrogateKeyContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }

                }

                // ReplaceOneToManyContext
                else if (cmdName.Contains("ReplaceOneToManyContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }

                // ChangeParametersContext
                else if (cmdName.Contains("ChangeParametersContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }
            }
            if (isSubItem == true)
            {
                // SplitTableContext
                if (cmdName.Contains("SplitTableContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }

                // SmartRenameContext
                else if (cmdName.Contains("SmartRenameContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }

                // AddSurrogateKeyContext
                else if (cmdName.Contains("AddSurrogateKeyContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                    
                }

                // ReplaceOneToManyContext
                else if (cmdName.Contains("ReplaceOneToManyContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }

                // ChangeParametersContext
                else if (cmdName.Contains("ChangeParametersContext"))
                {
                    switch (subitemName)
                    {
                        case "Views":
                        case "Tables":
                            return vsCommandStatus.vsCommandStatusUnsupported;
                        case "Functions":
                        case "Stored Procedures":
                            return vsCommandStatus.vsCommandStatusSupported |
                                   vsCommandStatus.vsCommandStatusEnabled;
                        default:
                            return vsCommandStatus.vsCommandStatusSupported;
                    }
                }
            }

            // Commands not named in either branch are supported but disabled.
            return vsCommandStatus.vsCommandStatusSupported;
        }


        #endregion
        #region Properties
        /// <summary>
        /// Active Command Target
        /// </summary>
        public static MsvsCommandTarget ActiveMsvsCommandTarget
        {
            get
            {
                return MsvsCommandTarget.activeMsvsCommandTarget;
            }
        }

        public String IpcChannelName
        {
            get
            {
                return this.ipcChannelName;
            }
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
        #endregion

        public static string MSVS_COMMAND_TARGET_NAMESPACE = @"SelsaRen.Refactor.Msvs.MsvsCommandTarget";
    }
}
