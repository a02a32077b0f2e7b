using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for database users
    /// </summary>
    /// <typeparam name="T">Database object type</typeparam>
    internal class TableColumnDatabaseUserGenerator<T> : TableColumnGenerator<ServerContext, T> where T : class
    {
        #region Public Delegate Definition
        /// <summary>
        /// Returns database name and login
        /// </summary>
        /// <param name="obj">The sql object</param>
        /// <param name="dbName">Database name</param>
        /// <param name="user">Returned user name</param>
        internal delegate void GetData(T obj, out string dbName, out string user);
        #endregion

        #region Private and protected fields
        /// <summary>
        /// Required; a null delegate throws a NullReferenceException when the first cell is filled.
        /// </summary>
        private readonly GetData getData;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the TableColumnDatabaseUserGenerator class with database name, user name and caption
        /// </summary>
        /// <param name="getData">Method that return user object in specified database</param>
        /// <param name="caption">Column caption</param>
        public TableColumnDatabaseUserGenerator(GetData getData, string caption) : base(caption, null)
        {
            this.getData = getData;
        }
        #endregion

        #region Overrides of TableColumnGenerator<ServerContext>
        /// <summary>
        /// Generates link based on user name case project has not configured logins otherwise only user name is generated
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Scripting context</param>
        /// <param name="obj">Sql database object</param>
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, T obj)
        {
            if (generator == null) throw new ArgumentNullException(nameof(generator));
            if (context == null) throw new ArgumentNullException(nameof(context));
            string dbName, user;
            // An empty user writes nothing; a user without a database name is written as text,
            // since there is no database to look it up in.
            getData(obj, out dbName, out user);
            if (string.IsNullOrEmpty(user))
            {
                return;
            }
            if (string.IsNullOrEmpty(dbName))
            {
                WriteText(generator, user);
                return;
            }
            SelsaRen.Common.Scripting.Scripting db;
            context.Server.Databases.TryGetValue(dbName, out db);
            // A link is made only when the database is on the server and its user list contains
            // this user; otherwise the plain user name is written.
            if (db != null && context.Server.DatabasesUsers.ContainsKey(dbName) && context.Server.DatabasesUsers[dbName].ContainsKey(user))
            {
                SqlObject sqlObject = context.Server.DatabasesUsers[dbName][user];
                // The data source is opened only to build the link context and is disposed
                // straight after the hyperlink is inserted.
                using (OnlineDatabaseDataSource datasource = new OnlineDatabaseDataSource(context.Server, db, null, null))
                {
                    OnlineDatabaseContext onlineDatabaseContext = new OnlineDatabaseContext(context.Server, datasource);
                    generator.InsertHyperlink(GeneralHelper.GetObjectName(sqlObject, generator.Options), onlineDatabaseContext, sqlObject);
                }
            }
            else
            {
                WriteText(generator, user);
            }
        }

        /// <summary>
        /// Writes nothing for null or empty text.
        /// </summary>
        private static void WriteText(DocumentGenerator generator, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                generator.Write(text);
            }
        }

        #endregion
    }
}
