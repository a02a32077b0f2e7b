using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// sys.security_predicates
    /// </summary>
    public class SecurityPolicyPredicate2016 : IMetadataObject
    {
        /// <summary>
        /// The resource actually read is the one named in GetQuery, not this file name alone.
        /// </summary>
        public const string TABLE_NAME = "SecurityPolicyPredicate2016";
        public const string FILE_NAME = "security_predicates2016.sql";

        /// <summary>
        /// Ordinal 0 is the owning policy id, so a filter on t1.object_id selects every predicate
        /// of one policy.
        /// </summary>
        internal const int OBJECT_ID = 0;
        internal const int SECURITY_PREDICATE_ID = 1;
        internal const int TARGET_OBJECT_ID = 2;
        internal const int PREDICATE_DEFINITION = 3;
        internal const int PREDICATE_TYPE = 4;
        internal const int OPERATION = 5;


        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                return new ReadOnlyCollection<MetadataColumn>(this.columns);
            }
        }

        /// <summary>
        /// The columns used in VSDB.
        /// </summary>
        protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();


        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityPolicyPredicate2016"/> class.
        /// </summary>
        public SecurityPolicyPredicate2016()
        {
            this.columns.Add(new MetadataColumn(OBJECT_ID, "object_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(SECURITY_PREDICATE_ID, "security_predicate_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(TARGET_OBJECT_ID, "target_object_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(PREDICATE_DEFINITION, "predicate_definition", typeof(string)));
            this.columns.Add(new MetadataColumn(PREDICATE_TYPE, "predicate_type", typeof(int)));
            this.columns.Add(new MetadataColumn(OPERATION, "operation", typeof(int)));
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        public static string GetQuery()
        {
            // A missing resource gives a null stream and the StreamReader constructor throws.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.security_predicates2016.sql"));

            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The view identifier.</param>
        internal static string GetQuery(string id)
        {
            // The id is parsed as an integer before it goes into the SQL text and must be numeric; the query must accept a
            // trailing WHERE on alias t1.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The schema identifier.</param>
        internal static string GetQuery(int id)
        {
            return GetQuery(id.ToString());
        }

        #region IMetadataObject Members


        public string SysTableName
        {
            get
            {
                return "[sys].[security_predicates]";
            }
        }

        /// <summary>
        /// Returns false for any other object type; values needs at least six slots.
        /// </summary>
        public bool SaveData(object[] values, object data)
        {
            Sql2016SecurityPolicyPredicate p = data as Sql2016SecurityPolicyPredicate;
            if (p == null)
                return false;

            // A null Parent throws here, so a predicate must be attached to its policy before it
            // is saved.
            values[OBJECT_ID] = p.Parent.Id;
            values[SECURITY_PREDICATE_ID] = p.Id;
            values[TARGET_OBJECT_ID] = p.TargetObjectId;
            values[PREDICATE_DEFINITION] = p.PredicateDefinition;
            values[PREDICATE_TYPE] = p.PredicateType;
            values[OPERATION] = p.Operation;
            return true;
        }
        #endregion
    }
}
