using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Returns database object and generates link based on the name if database is imported
    /// otherwise only the database name is returned
    /// </summary>
    /// <typeparam name="T">Database object type</typeparam>
    internal class TableColumnDatabaseLinkGenerator<T> : TableColumnGenerator<ServerContext, T> where T : class
    {
        #region Public Delegate Definition
        /// <summary>
        /// Returns the name of the database linked to the given object
        /// </summary>
        /// <param name="obj">The server object</param>
        internal delegate string GetLinkedDatabase(T obj);
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the TableColumnDatabaseLinkGenerator class with database name and caption
        /// </summary>
        /// <param name="method">Method that returns database object name</param>
        /// <param name="caption">Column caption</param>
        public TableColumnDatabaseLinkGenerator(GetLinkedDatabase method, string caption) : this(method, caption, (WidthDescription)null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the TableColumnDatabaseLinkGenerator class with database name, caption and column width
        /// </summary>
        /// <param name="method">Method that returns database object name</param>
        /// <param name="caption">Column caption</param>
        /// <param name="width">Column width</param>
        public TableColumnDatabaseLinkGenerator(GetLinkedDatabase method, string caption, WidthDescription width)
            : base(caption, width)
        {
            getObject = method;
        }
        #endregion

        #region Private and protected fields
        /// <summary>
        /// Returns only a database name; the database itself is looked up on the server for each
        /// cell.
        /// </summary>
        private readonly GetLinkedDatabase getObject;
        #endregion

        #region Overrides of TableColumnGenerator<ServerContext,T>

        /// <summary>
        /// Inserts link if database is imported otherwise insert only database name
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Scripting context</param>
        /// <param name="obj">Server object</param>
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, T obj)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            if (generator == null) throw new ArgumentNullException(nameof(generator));

            // The name is passed to TryGetValue unchecked, so a null name from the delegate throws
            // an ArgumentNullException if Databases is a standard dictionary.
            string databaseName = getObject(obj);
            SelsaRen.Common.Scripting.Scripting db;
            context.Server.Databases.TryGetValue(databaseName, out db);
            if (db != null)
            {
                // The link shows the name stored in the database description, which may differ in
                // case from the name the delegate returned.
                generator.InsertHyperlink(db.Description.Name, context, db);
            }
            else
            {
                // A database not on the server is written by name only; an empty name writes
                // nothing.
                if (!string.IsNullOrEmpty(databaseName))
                {
                    generator.Write(databaseName);
                }
            }
        }

        #endregion
    }
}
