/*
 * Fills a table cell with a link to the object that a dependency points at, for column generators
 * whose row items carry a dependency. Derived classes' InsertDataInCell hand a dependency to
 * InsertLinkToDependencyObject, which picks an online database context for the dependency's
 * database, asks the delegate given at construction for an ObjectLink, and writes a hyperlink or
 * plain text. Offline contexts, contexts that are not OnlineDatabaseContext, and dependencies on
 * databases the server does not list leave the cell empty.
 */
using System;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// The base table column link to dependency 2 object generator
    /// </summary>
    /// <typeparam name="T">Dependency 2 object type</typeparam>
    internal abstract class TableColumnLinkDependencyObjectGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        /// <summary>
        /// Receives the current database name and the case rule chosen from the server, so the link
        /// text can be built relative to the database being documented.
        /// </summary>
        internal delegate ObjectLink GetLinkToDependencyObject(global::SelsaRen.Common.Dependency.Dependency dependency, Internal.Options.DocOptions options, string currentDatabaseName, StringComparison databaseComparison);
        /// <summary>
        /// When this is null, InsertLinkToDependencyObject writes nothing.
        /// </summary>
        private readonly GetLinkToDependencyObject m_getLinkToDependencyObject;
        protected TableColumnLinkDependencyObjectGenerator(GetLinkToDependencyObject getLinkToDependencyObject, string caption)
            : base(caption, null)
        {
            m_getLinkToDependencyObject = getLinkToDependencyObject;
        }

        /// <summary>
        /// Inserts the link to dependency object
        /// </summary>
        /// <param name="documentGenerator">The document generator</param>
        /// <param name="databaseContext">The scripting context</param>
        /// <param name="dependency">The dependency</param>
        protected void InsertLinkToDependencyObject(DocumentGenerator documentGenerator,
            IDatabaseContext<IDatabaseDatasource> databaseContext, global::SelsaRen.Common.Dependency.Dependency dependency)
        {
            // These checks run before the offline and delegate checks, so a null argument throws
            // even when the cell would stay empty.
            if (documentGenerator == null) throw new ArgumentNullException(nameof(documentGenerator));
            if (databaseContext == null) throw new ArgumentNullException(nameof(databaseContext));
            if (dependency == null) throw new ArgumentNullException(nameof(dependency));

            if (m_getLinkToDependencyObject == null) return;

            string thisDatabaseName = databaseContext.Database.Name;
            string dependencyDatabase = dependency.DatabaseName;
            // Offline documentation gets no dependency links at all.
            if (databaseContext.IsOffline())
            {
                return;
            }
            OnlineDatabaseContext onlineDatabaseContext = databaseContext as OnlineDatabaseContext;
            if (onlineDatabaseContext == null)
            {
                return;
            }
            var server = onlineDatabaseContext.Server;
            // The same comparison decides whether the dependency is in this database and is passed
            // on to the delegate. On a case-insensitive server, "Sales" and "sales" count as the
            // same database.
            StringComparison databaseComparison = server.CaseSensitive
                ? StringComparison.Ordinal
                : StringComparison.OrdinalIgnoreCase;
            OnlineDatabaseDataSource tempDatasource = null;
            OnlineDatabaseContext scriptingContext = null;
            // Same database reuses the current context. A listed other database gets a temporary
            // datasource. An unlisted one leaves scriptingContext null, so nothing is written.
            if (string.Equals(thisDatabaseName, dependencyDatabase, databaseComparison))
            {
                scriptingContext = onlineDatabaseContext;
            }
            else if (server.Databases.ContainsKey(dependencyDatabase))
            {
                // This datasource belongs to this call only and is disposed once the cell has been
                // written.
                tempDatasource = new OnlineDatabaseDataSource(server,
                    server.Databases[dependencyDatabase],
                    null, null);
                scriptingContext = new OnlineDatabaseContext(server, tempDatasource);

            }
            if (scriptingContext != null)
            {
                ObjectLink objectLink = m_getLinkToDependencyObject(dependency, documentGenerator.Options, thisDatabaseName, databaseComparison);
                string name = objectLink.GetQualifiedText(documentGenerator.Options);
                // An empty name leaves the cell blank. A link without a SqlObject is written as
                // plain text.
                if (!string.IsNullOrEmpty(name))
                {
                    if (objectLink.SqlObject != null)
                    {
                        documentGenerator.InsertHyperlink(name, scriptingContext, objectLink.SqlObject);
                    }
                    else
                    {
                        documentGenerator.Write(name);
                    }
                }
            }
            // Disposed only after InsertHyperlink, which is given a context built on this
            // datasource.
            if (tempDatasource != null)
            {
                tempDatasource.Dispose();
            }
        }
    }
}
