using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using Collation = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.Collation;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Collation collection
	/// </summary>
    internal class CollationCollection : SqlServerLevelBaseCollection<Collation>
    {
        #region Fields
        /// <summary>
        /// Folder Name
        /// </summary>
        public const string CollectionName = "Collations";

        /// <summary>
        /// PageName (virtual index)
        /// </summary>
        private string m_pageName;

        #endregion

        #region Properties
        /// <summary>
        /// Dictionary key for StatusReporting object
        /// </summary>
        public override string DictKey
        {
            // Combines the server name with the folder name, e.g. "SRV01" gives
            // "SRV01.Collations". This keeps the status entries of the same collection on
            // different servers apart.
            get
            {
                return Server.ServerInfo.ServerName + "." + CollectionName;
            }
        }

        /// <summary>
        /// Documenting process message
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.DocumentingServerRoles);
            }
        }

        /// <summary>
        /// Gets the page name.
        /// </summary>
        /// <value>The name of the page.</value>
        public override string PageName
        {
            get
            {
                // The page name is resolved once and cached. An empty result is not cached, so it
                // is looked up again on the next read.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Reloading progress message
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingServerRoles);
            }
        }

        /// <summary>
        /// Gets the start compatibility.
        /// </summary>
        /// <value>The start compatibility.</value>
        public override SelsaRen.Common.Documenter.Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        /// <summary>
        /// Node type
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Collation;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="server">Related server</param>
        public CollationCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Main documenting process
        /// </summary>
        /// <param name="options">Documenter options</param>
        /// <param name="files">Documentation file handler</param>
        /// <param name="status">Process status</param>
        /// <param name="toc">Table of contents</param>
        /// <param name="index">Index</param>
        /// <param name="glossary">Glossary list</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Loads list of collations
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // Sorting by name fixes the order of the selection list and the collection. Add throws
            // ArgumentException if the loader reports two collations with the same name.
            SortedList<string, SelsaRen.Common.ServerLoader.Collation> ls = new SortedList<string, SelsaRen.Common.ServerLoader.Collation>();

            foreach (var item in Server.Loader.Collations)
            {
                ls.Add(item.Name, item);
            }

            // Builds a wrapper per collation only to get its Key and Name for the selection entry.
            foreach (var item in ls.Values)
            {
                Collation collation = new Collation(Server, item);

                ObjectIdent li = new ObjectIdent(collation.Key, collation.Name);

                // Newly seen collations are selected (true) by default. Entries already present
                // keep the selection state the user gave them.
                if (!objects.Objects.ContainsKey(li))
                {
                    objects.Add(li, true);
                }

                // Reloading the list never duplicates a collation: membership is checked by Key,
                // not by reference.
                if (!Contains(collation))
                {
                    Add(collation);
                }
            }
        }

        /// <summary>
        /// Loads collation metadata
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        /// <param name="status">Status reporting</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logging.Logger.Info("Loading CollationCollection Metadata started");
            // Clears first so that a metadata reload replaces the previous contents instead of
            // appending to them.
            Clear();

            StringCollection roles = new StringCollection();

            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.Collation].Objects.Keys.Where((ident) => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Collation)))
            {
                roles.Add(ident.Name);
            }

            // Same name-sorted order as ReloadList, so progress follows the order shown in the
            // list. A duplicate name throws here too.
            SortedList<string, SelsaRen.Common.ServerLoader.Collation> ls = new SortedList<string, SelsaRen.Common.ServerLoader.Collation>();

            foreach (var item in Server.Loader.Collations)
            {
                ls.Add(item.Name, item);
            }

            // The partial progress range is sized to every collation, including ones skipped below
            // as not analyzable.
            status.InitPartial(ls.Count);

            foreach (var item in ls.Values)
            {
                string reloadingString = String.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                // Progress advances before the stop check, so the item being abandoned is still
                // reported.
                status.NextPartial(true, reloadingString);

                // A stop request aborts via exception. Collations added so far stay in the
                // collection.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                Collation collation = new Collation(Server, item);

                // Only collations marked analyzable in the server's object settings are kept for
                // documenting.
                if (SqlObject.GetAnalyzable(Server.Objects, collation))
                {
                    Add(collation);
                }
            }

            Logging.Logger.Info("Loading CollationCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Check if exist Collation in collection
        /// </summary>
        /// <param name="sr">Collation to check</param>
        /// <returns>True is exists Collation in collection, otherwise - false</returns>
        private bool Contains(Collation sr)
        {
            // Linear scan by Key. Called once per item in ReloadList, so a reload costs O(n²)
            // comparisons.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
