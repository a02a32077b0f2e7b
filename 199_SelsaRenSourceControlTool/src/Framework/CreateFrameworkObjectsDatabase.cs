/*
 * Builds the SQL that either creates or drops the target database, switched by DropDatabase.
 * CommandText gives a check query that selects -1 when the database is missing (create) or present
 * (drop). ExtractObjectScript gives the keyed statements for that same mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace SelsaRen.SourceControlTool.Framework
{
    class CreateFrameworkObjectsDatabase : FrameworkObjectBase
    {
        private bool m_drop = false;

        public CreateFrameworkObjectsDatabase(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
        }

        public override string CommandText
        {
            get
            {
                // Brackets are stripped and single quotes doubled so the name fits a string
                // literal, e.g. "[My'Db]" becomes My''Db.
                string databaseName = Regex.Replace(Info.TargetDatabase, @"[\[\]]", "").Replace("'", "''");
                return m_drop
                    ? $"if db_id('{databaseName}') is not null select -1"
                    : $"if db_id('{databaseName}') is null select -1";
            }
        }

        protected override bool ObjectCreated
        {
            get;
            set;
        }

        /// <summary>
        /// SQL Server rejects CREATE DATABASE and DROP DATABASE inside a user transaction.
        /// </summary>
        public override bool UseTransaction => false;

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            // Brackets are stripped and then added back, so "[Sales]" and "Sales" both yield
            // [Sales].
            string databaseName = "[" + Regex.Replace(Info.TargetDatabase, @"[\[\]]", "") + "]";

            if (m_drop)
            {
                // Other sessions are rolled back and disconnected, since DROP DATABASE fails while
                // the database is in use.
                ret.Add("SingleUser", $"USE [master] ALTER DATABASE {databaseName} SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
                ret.Add(DATABASEREPO, $"DROP DATABASE {databaseName}");

                return ret;
            }

            //Otherwise we are creating db
            StreamReader reader = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.SourceControlTool.Scripts.SharedSCDatabase.sql"));
                
            // The embedded script is a format string whose {0} receives TargetDatabase unchanged,
            // without bracketing or quote escaping.
            ret.Add(DATABASEREPO, String.Format(reader.ReadToEnd(), Info.TargetDatabase));
            return ret; 
        }

        /// <summary>
        /// Call this before reading CommandText or ExtractObjectScript; nothing resets it to create
        /// mode.
        /// </summary>
        internal void DropDatabase()
        {
            m_drop = true;
        }
    }
}
