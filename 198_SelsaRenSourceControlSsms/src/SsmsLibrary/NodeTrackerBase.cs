using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Internal;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;


namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// Keeps database mappings and node icons in step with changes in Object Explorer.
    /// </summary>
    abstract class NodeTrackerBase
    {
        private static object s_handlersAttachedTo;

        /// <summary>
        /// Update database and objects metadata when node is changed or refreshed, etc.
        /// </summary>
        /// <param name="nodes">Collection of changed nodes</param>
        protected void OnNeedUpdateMetadata(IEnumerable nodes)
        {
            List<DatabaseMappingInfo> list = new List<DatabaseMappingInfo>();
            foreach (INodeInformation node in nodes)
            {
                SsmsNodeContext context = new SsmsNodeContext(node);
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context);

                // Each mapping is invalidated once, however many of its nodes changed.
                if (dmi == null || list.Contains(dmi)) continue;
                list.Add(dmi);
            }

            foreach (DatabaseMappingInfo dmi in list)
            {
                // This only invalidates the metadata and moves it to a lazy
                // list. It will load the required metadata after the full UI refreshes, 
                // saving us the time unnecessarily loading metadata
                dmi.InvalidateMetadataInUiThread();
            }
        }

        protected void OnNodesRefreshed(IEnumerable nodes)
        {
            CheckForNewLinkedOrUnlinkedDatabases();

            //if last time interval is zero seconds then actions has to be synced
            //because monitor objects counter is zero and will not be incremented
            if (ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval == 0)
            {
                var connectionString = new System.Data.SqlClient.SqlConnectionStringBuilder(SsmsManager.InitialConnection);
                connectionString.InitialCatalog = SelsaRen.Common.SC.Properties.Resource.INIT_CATALOG_FOR_MONITORED_TABLE;

                List<NamedObject> listModifiedObjects = SsmsCommandTarget.MonitorObjects.GetListOfModifiedObjects(connectionString);
                if (listModifiedObjects != null)
                {
                    foreach (NamedObject no in listModifiedObjects)
                    {
                        SsmsCommandTarget.MonitorObjects.SetObjectAsModifiedInDatabaseMappingInfo(connectionString, no);
                    }
                }
            }

            //refresh all objects which required to update metadata
            OnNeedUpdateMetadata(nodes);

            foreach (INodeInformation node in nodes)
            {
                SsmsNodeContext context = new SsmsNodeContext(node);
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                if (dmi == null) continue;

                switch (context.NodeType)
                {
                    case "Database":
                        dmi.UpdateNodeImage();
                        break;
                    default:
                        // Child nodes that are not SQL objects, such as folders, get no icon
                        // update.
                        if (context.ObjectType == SqlObjClass.SQO_NULL) continue;

                        // This node might get refreshed before the dmi
                        // gets updated, causing the object not to be found
                        ObjectMappingInfo omi = WrapperContainer.GetObject(context);
                        if (omi != null)
                        {
                            omi.UpdateNodeImage();
                        }
                        break;
                }
            }
        }

        protected void CheckForNewLinkedOrUnlinkedDatabases()
        {
            ApplicationOptions.Instance.Load();

            // Event handlers are added once to each options instance, after Load.
            SourceControlOptionsInternal scInternal = ApplicationOptions.Instance.Internal.SourceControlInternal;
            if (!ReferenceEquals(s_handlersAttachedTo, scInternal))
            {
                s_handlersAttachedTo = scInternal;
                scInternal.GetServersEventHandler +=
                                    new EventHandler<EventArgs>((sender, args) =>
                                                                    {
                                                                        ServersWrapper servers = new ServersWrapper();
                                                                        servers.GetListOfServers();
                                                                    });

                scInternal.OnExcludedSupportedTypesChanged +=
                                new EventHandler<SourceControlOptionsInternal.DmiEventArgs>((sender, args) =>
                                                                                                {
                                                                                                    Utility.SetDbMapItemWithNewValus(args, sender);
                                                                                                });
                scInternal.OnNeedsReloadMetadata +=
                                new SourceControlOptionsInternal.NeedsReloadMetadataHandler(
                                    (sender, args) =>
                                    {
                                        // Update will be done in the background because it can take some time
                                        Task.Factory.StartNew(() =>
                                        {
                                            SsmsCommandTarget.MonitorObjects.UpdateIconsOnFilteringChanged(sender);
                                        });

                                    });
            }

            // The connections reloaded by Load become the current list.
            SourceControlExtHelper.ScConnections = new List<ScInfoWrapper>(ApplicationOptions.Instance.ScConnections);

            List<DatabaseMappingInfo> currentSettingsList = new List<DatabaseMappingInfo>();

            foreach (ScInfoWrapper scConnection in SourceControlExtHelper.ScConnections.ToList())
            {
                ScConnectionInfoEx scInfoEx = new ScConnectionInfoEx(scConnection.SCInfo.ScConnectionInfo,
                                            scConnection.SCInfo.DbTypeToFileNameMap);
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(scConnection.Server, scConnection.Database);

                if (dmi == null)
                {
                    dmi = new DatabaseMappingInfo(scConnection.Server, scConnection.Database, scInfoEx);
                }

                currentSettingsList.Add(dmi);
            }

            // Mappings of newly linked databases are added, then mappings of databases no longer
            // in the settings are removed.
            foreach (DatabaseMappingInfo dmi in currentSettingsList)
            {
                if (WrapperContainer.MappedDatabases.ContainsValue(dmi)) continue;
                WrapperContainer.AddDatabaseMappingInfo(dmi);
            }
            foreach (DatabaseMappingInfo dmi in WrapperContainer.MappedDatabases.Values.ToList())
            {
                if (currentSettingsList.Contains(dmi)) continue;
                WrapperContainer.RemoveDatabaseMappingInfo(dmi);
            }
        }

        public abstract void AttachEvents();
    }
}
