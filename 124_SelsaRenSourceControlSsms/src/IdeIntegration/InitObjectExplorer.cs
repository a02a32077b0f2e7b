/*
 * Hooks the public static NodeSelected method of SsmsManager to the Object Explorer's
 * selection-change event, entirely through reflection, because the event sits on different types
 * depending on the SSMS version. The entry method probes SqlWorkbench.Interfaces for
 * IObjectExplorerEventProvider. When that type exists, the handler is attached to its
 * SelectionChanged event on the service itself. Otherwise the code walks the service's Container
 * components to a ContextService and attaches the handler to CurrentContextChanged on its
 * ObjectExplorerContext. Both paths log any failure and rethrow it to the caller.
 */
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SelsaRen.SourceControl.Ssms.IdeIntegration
{
    /// <summary>
    /// This class initalizes the event listeners from the Object Explorer.
    /// </summary>
    class InitObjectExplorer
    {
        /// <summary>
        /// Get the event provider for the newer versions of SSMS(2008 R2 and above).
        /// </summary>
        /// <param name="objectExplorer">IObjectExplorerService for the MS SSMS.</param>
        internal static void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
        {
            // A null service is skipped silently, before anything is logged or loaded.
            if (objectExplorer == null)
            {
                return;
            }

            LogHelper.LogInformation("Initializing Object Explorer event handlers.");
            
            // Type IObjectExplorerEventProvider is added only to Pre-2008 R2 SSMS
            Type typePreR2 = Assembly.Load("SqlWorkbench.Interfaces").
                GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");

            // GetType with only a name returns null instead of throwing when the type is absent,
            // so null is the signal for a 2008 R2 or newer shell.
            if (typePreR2 != null)
            {
                InitializeObjectExplorerEventProviderPreR2(objectExplorer, typePreR2);
                // Returning here keeps the newer-version path from also running on an older shell.
                return;
            }

            // Type IObjectExplorerEventProvider is removed in version 2008R2 SSMS
            InitializeObjectExplorerEventProviderR2(objectExplorer);
        }

        /// <summary>
        /// Get the event provider for pre-2008 R2 versions of SSMS.
        /// </summary>
        /// <param name="objectExplorer">IObjectExplorerService for the MS SSMS.</param>
        /// <param name="type">Type of IObjectExplorerEventProvider</param>
        private static void InitializeObjectExplorerEventProviderPreR2(IObjectExplorerService objectExplorer,
            Type type)
        {
            try
            {
                LogHelper.LogInformation("SSMS prior to 2008 R2 found.");

                // GetMethod returns null if no public static NodeSelected exists, and
                // CreateDelegate then throws into the catch below.
                MethodInfo eventMethod = typeof(SsmsManager).GetMethod("NodeSelected",
                    BindingFlags.Static | BindingFlags.Public);

                EventInfo eventInfo = type.GetEvent("SelectionChanged",
                    BindingFlags.Instance | BindingFlags.Public);
                // The delegate is built with the event's own handler type, so NodeSelected's
                // parameters must fit that signature or CreateDelegate throws.
                Delegate iDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType,
                    eventMethod);
                // The event is declared on the interface type, and the handler is added to the
                // objectExplorer instance, which must implement it.
                eventInfo.AddEventHandler(objectExplorer, iDelegate);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(InitObjectExplorer) Error initializing object explorer event"
                    + " provider, Pre-2008 R2", ex);
                // A bare throw keeps the original stack trace after logging, so the caller still
                // sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Get the event provider for the versions of SSMS from 2008 R2.
        /// </summary>
        /// <param name="objectExplorer">IObjectExplorerService for the MS SSMS.</param>
        private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
        {
            try
            {
                LogHelper.LogInformation("SSMS 2008 R2 or newer found.");

                // Container is later read through this concrete type against the passed service,
                // so objectExplorer must be an instance of this class.
                Type tObjectExplorerService =
                    Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer").
                    GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");

                MethodInfo eventMethod = typeof(SsmsManager).GetMethod("NodeSelected",
                    BindingFlags.Static | BindingFlags.Public);

                // Force initialization of the provider by calling GetSelectedNodes.
                int selectedCount = 0;
                INodeInformation[] selectedNodes = null;
                // This call must come before the Container lookup, and the returned count and
                // nodes are discarded.
                objectExplorer.GetSelectedNodes(out selectedCount, out selectedNodes);

                object container = tObjectExplorerService.
                    GetProperty("Container", BindingFlags.Public | BindingFlags.Instance).GetValue(objectExplorer, null);

                PropertyInfo pi = container.GetType().GetProperty("Components",
                    BindingFlags.Public | BindingFlags.Instance);

                ComponentCollection components = pi.GetValue(container, null) as ComponentCollection;

                object contextService = null;
                // Picks the first component whose full type name contains "ContextService",
                // matching by substring rather than by exact type.
                foreach (Component c in components)
                {
                    if (c.GetType().FullName.Contains("ContextService"))
                    {
                        contextService = c;
                        break;
                    }
                }
                if (contextService == null)
                {
                    // Raised inside the try, so it is also logged with the 2008 R2 message and
                    // rethrown.
                    throw new Exception("Can't find ObjectExplorer ContextService.");
                }

                // The handler goes on this context object, which raises CurrentContextChanged, and
                // not on the service.
                var ctx =
                    contextService.GetType().
                    GetProperty("ObjectExplorerContext", BindingFlags.Public | BindingFlags.Instance).
                    GetValue(contextService, null);

                EventInfo eventInfo = ctx.GetType().GetEvent("CurrentContextChanged",
                    BindingFlags.Instance | BindingFlags.Public);
                Delegate iDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType,
                    eventMethod);
                eventInfo.AddEventHandler(ctx, iDelegate);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(InitObjectExplorer) Error initializing object explorer event"
                    + " provider, 2008 R2", ex);
                throw;
            }
        }
    }
}
