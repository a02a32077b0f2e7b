/*
 * Describes an entity wrapped through BaseMetadata, and at construction copies its access control
 * list by reflection into BdcAccessControlEntry wrappers. Actions, identifiers, the Lob system and
 * the default action are exposed as typed members. Associations, methods and method instances are
 * kept as untyped internal objects marked Ignore.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcEntity : BaseMetadata
    {
        #region Properties

        public List<BdcAccessControlEntry> AccessControlList { get; internal set; }

        public List<BdcAction> Actions { get; internal set; }
        public bool Active { get; internal set; }

        [Ignore]
        internal object AssociationGroups { get; set; }

        [Ignore]
        internal object AssociationsWithEntityAsDestination { get; set; }

        [Ignore]
        internal object AssociationsWithEntityAsSource { get; set; }
        public CacheUsage CacheUsage { get; internal set; }
        public BdcAction DefaultAction { get; internal set; }
        public string DefaultDisplayName { get; internal set; }
        public string Description { get; internal set; }
        public uint EstimatedInstanceCount { get; internal set; }
        public uint Id { get; internal set; }
        public List<BdcIdentifier> Identifiers { get; internal set; }
        public bool IsCached { get; internal set; }
        public BdcLobSystem LobSystem { get; internal set; }

        [Ignore]
        internal object MethodInstances { get; set; }

        [Ignore]
        internal object Methods { get; set; }

        [Ignore]
        public List<BdcModel> Models { get; internal set; }

        public string Name { get; internal set; }
        public string Namespace { get; internal set; }
        public Version Version { get; internal set; }

        #endregion

        #region Constructor

        public BdcEntity(object spObject) : base(spObject)
        {
            // The list is created before the try, so it is non-null even when the lookup fails or
            // returns nothing.
            this.AccessControlList = new List<BdcAccessControlEntry>();

            // Any exception from the reflective call or from a wrapper constructor is swallowed.
            // Entries added before the failure are kept and the object is still built.
            try
            {
                // Looks for a public parameterless instance method named GetAccessControlList. If
                // there is no such method, the null-conditional call yields null and the list
                // simply stays empty.
                var controlEntries = spObject.GetType().GetMethod("GetAccessControlList", BindingFlags.Instance | BindingFlags.Public, null, new Type[0], null)?.Invoke(spObject, null);
                if (controlEntries != null)
                    foreach (var controlEntry in (System.Collections.IEnumerable)controlEntries)
                    {
                        this.AccessControlList.Add(new BdcAccessControlEntry(controlEntry));
                    }
            }
            catch { }
        }

        #endregion
    }
}
