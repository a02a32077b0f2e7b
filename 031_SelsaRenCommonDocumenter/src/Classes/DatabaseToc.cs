/*
 * Holds one category node for each kind of database object in a help contents tree and assembles
 * the database-level contents from them. The constructor creates all the category nodes, each with
 * its display name, a NameForKey that adds a leading prefix to that name, and an empty owner.
 * GetTocElem and SetTocElem map an ObjectType to its category field, so callers can fill or
 * replace a category before Dump runs. Dump walks the database's object collections ordered by
 * type name. For each type enabled in the options and supported by the documented compatibility
 * level, it moves the first child of that type's category node into a new root.
 */
using System;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;

namespace SelsaRen.Common.Documenter.Classes
{
	internal class DatabaseToc
	{
        /// <summary>
		/// ToC node for data types menu item
		/// </summary>
		private ChmTocNode m_datatypesToc;
		/// <summary>
		/// Category node for defaults; like every field here, it is created in the constructor and
		/// reached through GetTocElem and SetTocElem.
		/// </summary>
		private ChmTocNode m_defaultsToc;

		/// <summary>
		/// ToC node for functions menu item
		/// </summary>
		private ChmTocNode m_functionsToc;

		/// <summary>
		/// ToC node for procedures menu item
		/// </summary>
		private ChmTocNode m_proceduresToc;

		/// <summary>
		/// ToC node for role tree menu item
		/// </summary>
		private ChmTocNode m_rolesToc;

		/// <summary>
		/// ToC node for rules menu item
		/// </summary>
		private ChmTocNode m_rulesToc;

		/// <summary>
		/// ToC node for triggers menu item
		/// </summary>
		private ChmTocNode m_triggersToc;

		/// <summary>
		/// ToC node for users menu item
		/// </summary>
		private ChmTocNode m_usersToc;

		/// <summary>
		/// ToC node for views menu item
		/// </summary>
		private ChmTocNode m_viewsToc;
		/// <summary>
		/// Category node for tables.
		/// </summary>
		private ChmTocNode m_tablesToc;


		#region SQL Server 2005 Toc

		// SQL Server 2005 Toc

		private ChmTocNode m_assembliesToc;


		#endregion

		/// <summary>
		/// ToC node for Full-Text Stoplists menu items
		/// </summary>
		private ChmTocNode m_fullTextStoplistsToc;

		/// <summary>
		/// ToC node for Full-Text Catalogs menu items
		/// </summary>
		private ChmTocNode m_fullTextCatalogsToc;

		#region SQL Server 2012 Toc

		// SQL Server 2012 Toc

		private ChmTocNode m_sequenceToc;
		/// <summary>
		/// Category node for search property lists, keyed with its own prefix in the constructor.
		/// </summary>
		private ChmTocNode m_searchPropertyListToc;

		#endregion
		/// <summary>
		/// The nodes from here down follow the same pattern: one for each ObjectType case, created
		/// in the constructor.
		/// </summary>
		private ChmTocNode m_partitionFtoc;
		private ChmTocNode m_partitionStoc;
		private ChmTocNode m_synonymsToc;
		private ChmTocNode m_schemasToc;
		private ChmTocNode m_xmlSchemaCollectionsToc;
		private ChmTocNode m_ddlTriggersToc;
		private ChmTocNode m_messageTypesToc;
		private ChmTocNode m_contractsToc;
		private ChmTocNode m_queuesToc;
		private ChmTocNode m_servicesToc;
		private ChmTocNode m_routesToc;
		private ChmTocNode m_eventNotificationsToc;
		private ChmTocNode m_remoteServiceBindingsToc;
		private ChmTocNode m_asymmetricKeysToc;
		private ChmTocNode m_certificatesToc;
		private ChmTocNode m_symmetricKeysToc;

		/// <summary>
		/// Creates all 31 category nodes through the three-argument constructor, so each has no
		/// file and an empty owner, and Key sorts by the prefixed NameForKey rather than by the
		/// display name. The nodes start childless; Dump only takes something from a category after
		/// children have been added to it, for example through GetTocElem and AddChild.
		/// </summary>
		public DatabaseToc()
		{
			m_tablesToc = new ChmTocNode("Tables", "2000Tables", string.Empty);
			m_viewsToc = new ChmTocNode("Views", "2000Views", string.Empty);
			m_triggersToc = new ChmTocNode("Triggers", "2000Triggers", string.Empty);
			m_proceduresToc = new ChmTocNode("Procedures", "2000Procedures", string.Empty);
			m_defaultsToc = new ChmTocNode("Defaults", "2000Defaults", string.Empty);
			m_rulesToc = new ChmTocNode("Rules", "2000Rules", string.Empty);
			m_datatypesToc = new ChmTocNode("Datatypes", "2000Datatypes", string.Empty);
			m_fullTextCatalogsToc = new ChmTocNode("Fulltext Catalogs", "2000Fulltext Catalogs", string.Empty);
			m_fullTextStoplistsToc = new ChmTocNode("Fulltext Stoplists", "2005Fulltext Stoplists", string.Empty);
			m_functionsToc = new ChmTocNode("Functions", "2000Functions", string.Empty);
			m_usersToc = new ChmTocNode("Users", "2000Users", string.Empty);
			m_rolesToc = new ChmTocNode("Roles", "2000Roles", string.Empty);

			// toc for SQLServer2005
			m_assembliesToc = new ChmTocNode("Assemblies", "2005Assemblies", string.Empty);
			m_sequenceToc = new ChmTocNode("Sequences", "2012Sequences", string.Empty);
			m_searchPropertyListToc = new ChmTocNode("Search Property List", "2012SearchPropertyList", string.Empty);
			m_partitionFtoc = new ChmTocNode("Partition Functions", "2005Partition Functions", string.Empty);
			m_partitionStoc = new ChmTocNode("Partition Schemes", "2005Partition Schemes", string.Empty);
			m_synonymsToc = new ChmTocNode("Synonyms", "2005Synonyms", string.Empty);
			m_schemasToc = new ChmTocNode("Schemas", "2005Schemas", string.Empty);
			m_xmlSchemaCollectionsToc = new ChmTocNode("XML Schema Collections", "2005XML Schema Collections", string.Empty);
			m_ddlTriggersToc = new ChmTocNode("DDL Triggers", "2005DDL Triggers", string.Empty);
			m_messageTypesToc = new ChmTocNode("Message Types", "2005Message Types", string.Empty);
			m_contractsToc = new ChmTocNode("Contracts", "2005Contracts", string.Empty);
			m_queuesToc = new ChmTocNode("Queues", "2005Queues", string.Empty);
			m_servicesToc = new ChmTocNode("Services", "2005Services", string.Empty);
			m_routesToc = new ChmTocNode("Routes", "2005Routes", string.Empty);
			m_remoteServiceBindingsToc = new ChmTocNode("Remote Service Bindings", "2005Remote Service Bindings", string.Empty);
			m_eventNotificationsToc = new ChmTocNode("Event Notifications", "2005Event Notifications", string.Empty);
			m_asymmetricKeysToc = new ChmTocNode("Asymmetric Keys", "2005Asymmetric Keys", string.Empty);
			m_symmetricKeysToc = new ChmTocNode("Symmetric Keys", "2005Symmetric Keys", string.Empty);
			m_certificatesToc = new ChmTocNode("Certificates", "2005Certificates", string.Empty);

		}

		/// <summary>
		/// Builds and returns a fresh root with an empty name. Categories that are childless,
		/// disabled in the options or above the database's compatibility level add nothing, so the
		/// root can come back with no children.
		/// </summary>
		public ChmTocNode Dump(DocOptions options, BaseDocDatabase db)
		{
			var toc = new ChmTocNode(string.Empty, string.Empty);

            // The keys are ObjectType names, so collections are visited in the string order of
            // those names. Two collections of the same type would make Add throw
            // ArgumentException.
            var sortCollections = new System.Collections.Generic.SortedDictionary<string, Objects.IBaseCollection>();

            foreach (var collection in db.ObjectCollections.Values)
            {
                sortCollections.Add(collection.Type.ToString(), collection);
            }
            foreach (var collection in sortCollections.Values)
            {
                // Both levels are compared as integers; a collection whose StartCompatibility is
                // higher than the documented level is left out even when its option is set.
                if (options.IsObjectTypesOptionSet(collection.Type) &&
                    (int) db.DocumentingCompatibilityLevel >= (int) collection.StartCompatibility)
                {
                    // A type not handled in GetTocElem throws ArgumentException here, but only
                    // after it has passed the two checks above.
                    var tocElem = GetTocElem(collection.Type);
                    if (tocElem.Childs.Count > 0)
                    {
                        // Only the first child in the category's sort order is taken. AddChildNode
                        // reparents it under the new root with the root's next index, so its Key
                        // changes and the root's children keep the order in which the types were
                        // visited: the first qualifying type gets 00000, the next 00001.
                        toc.AddChildNode((ChmTocNode) tocElem.Childs.GetByIndex(0));
                    }
                }
            }
            return toc;
		}

		/// <summary>
		/// Returns the category node for type, the same instance on every call until SetTocElem
		/// replaces it; each handled type has a node from the constructor. Other types throw
		/// ArgumentException.
		/// </summary>
		public ChmTocNode GetTocElem(ObjectType type)
		{
			switch (type)
			{
				case ObjectType.Trigger:
					return m_triggersToc;

				case ObjectType.Procedure:
					return m_proceduresToc;

				case ObjectType.Datatype:
					return m_datatypesToc;

				case ObjectType.Function:
					return m_functionsToc;

				case ObjectType.Rule:
					return m_rulesToc;

				case ObjectType.Role:
					return m_rolesToc;

				case ObjectType.View:
					return m_viewsToc;

				case ObjectType.Table:
					return m_tablesToc;

				case ObjectType.User:
					return m_usersToc;

				case ObjectType.Default:
					return m_defaultsToc;

				case ObjectType.Assembly:
					return m_assembliesToc;

                case ObjectType.PartitionFunction:
					return m_partitionFtoc;

				case ObjectType.PartitionScheme:
					return m_partitionStoc;

				case ObjectType.Synonym:
					return m_synonymsToc;

				case ObjectType.FullTextCatalog:
					return m_fullTextCatalogsToc;

				case ObjectType.FullTextStopList:
					return m_fullTextStoplistsToc;

				case ObjectType.Schema:
					return m_schemasToc;

				case ObjectType.XMLSchemaCollection:
					return m_xmlSchemaCollectionsToc;

				case ObjectType.DDLTrigger:
					return m_ddlTriggersToc;

                case ObjectType.MessageType:
					return m_messageTypesToc;

				case ObjectType.Contract:
					return m_contractsToc;

				case ObjectType.Queue:
					return m_queuesToc;

				case ObjectType.Service:
					return m_servicesToc;

				case ObjectType.Route:
					return m_routesToc;

				case ObjectType.EventNotification:
					return m_eventNotificationsToc;

				case ObjectType.RemoteServiceBinding:
					return m_remoteServiceBindingsToc;

				case ObjectType.AsymmetricKey:
					return m_asymmetricKeysToc;

				case ObjectType.Certificate:
					return m_certificatesToc;

				case ObjectType.SymmetricKey:
					return m_symmetricKeysToc;

                case ObjectType.Sequence:
                    return m_sequenceToc;

                case ObjectType.SearchPropertyList:
                    return m_searchPropertyListToc;

				default:
					throw new ArgumentException("Object type '" + type + "' is not supported by this call");
			}
		}

        /// <summary>
        /// Replaces the category node for type and handles the same 31 types as GetTocElem, so the
        /// next GetTocElem or Dump sees the new node. Dump reads Childs on the stored node, so a
        /// node set here for an enabled type must not be null.
        /// </summary>
        public void SetTocElem(ObjectType type, ChmTocNode node)
        {
            switch (type)
            {
                case ObjectType.Trigger:
                    m_triggersToc = node;
                    break;

                case ObjectType.Procedure:
                    m_proceduresToc = node;
                    break;

                case ObjectType.Datatype:
                    m_datatypesToc = node;
                    break;

                case ObjectType.Function:
                    m_functionsToc = node;
                    break;

                case ObjectType.Rule:
                    m_rulesToc = node;
                    break;

                case ObjectType.Role:
                    m_rolesToc = node;
                    break;

                case ObjectType.View:
                    m_viewsToc = node;
                    break;

                case ObjectType.Table:
                    m_tablesToc = node;
                    break;

                case ObjectType.User:
                    m_usersToc = node;
                    break;

                case ObjectType.Default:
                    m_defaultsToc = node;
                    break;

                case ObjectType.Assembly:
                    m_assembliesToc = node;
                    break;

                case ObjectType.Sequence:
                    m_sequenceToc = node;
                    break;

                case ObjectType.SearchPropertyList:
                    m_searchPropertyListToc = node;
                    break;

                case ObjectType.PartitionFunction:
                    m_partitionFtoc = node;
                    break;

                case ObjectType.PartitionScheme:
                    m_partitionStoc = node;
                    break;

                case ObjectType.Synonym:
                    m_synonymsToc = node;
                    break;

                case ObjectType.FullTextCatalog:
                    m_fullTextCatalogsToc = node;
                    break;

                case ObjectType.FullTextStopList:
                    m_fullTextStoplistsToc = node;
                    break;

                case ObjectType.Schema:
                    m_schemasToc = node;
                    break;

                case ObjectType.XMLSchemaCollection:
                    m_xmlSchemaCollectionsToc = node;
                    break;

                case ObjectType.DDLTrigger:
                    m_ddlTriggersToc = node;
                    break;

                case ObjectType.MessageType:
                    m_messageTypesToc = node;
                    break;

                case ObjectType.Contract:
                    m_contractsToc = node;
                    break;

                case ObjectType.Queue:
                    m_queuesToc = node;
                    break;

                case ObjectType.Service:
                    m_servicesToc = node;
                    break;

                case ObjectType.Route:
                    m_routesToc = node;
                    break;


                case ObjectType.EventNotification:
                    m_eventNotificationsToc = node;
                    break;

                case ObjectType.RemoteServiceBinding:
                    m_remoteServiceBindingsToc = node;
                    break;

                case ObjectType.AsymmetricKey:
                    m_asymmetricKeysToc = node;
                    break;

                case ObjectType.Certificate:
                    m_certificatesToc = node;
                    break;

                case ObjectType.SymmetricKey:
                    m_symmetricKeysToc = node;
                    break;

                // Types without a category field are rejected the same way as in GetTocElem.
                default:
                    throw new ArgumentException("Object type '" + type + "' is not supported by this call");
			}
		}
	}
}
