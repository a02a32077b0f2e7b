/*
 * A table type for the 2014 model. When IsMemoryOptimized is set it scripts a memory-optimized
 * body, and otherwise it defers to the base script. Its factory overrides make the columns,
 * indexes, constraints, statistics, partitions and CDC information it creates into 2014 types.
 * ScriptTableBody checks the primary key for Sql2014PrimaryKey so it can add the hash and bucket
 * settings.
 */
using System.Xml.Serialization;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014TableTypeObject : Sql2012TableTypeObject, ISql2014Object
    {
        /// <summary>
        /// This defaults to false, so ScriptTableBody keeps the base output until the flag is set.
        /// </summary>
        private bool isMemoryOptimized;

        [XmlSerializableAttribute]
        public bool IsMemoryOptimized
        {
            get { return isMemoryOptimized; }
            set { isMemoryOptimized = value; }
        }

        /// <summary>
        /// Builds the body in this order: "AS TABLE (", the column list, an optional PRIMARY KEY
        /// clause, one INDEX clause for each entry in Indexes, then the closing parenthesis and the
        /// MEMORY_OPTIMIZED option.
        /// </summary>
        public override string ScriptTableBody()
        {
            if (!IsMemoryOptimized)
            {
                return base.ScriptTableBody();
            }
            StringBuilder sb = new StringBuilder();

            sb.Append("AS TABLE (\r\n");
            // Each later clause writes its own leading comma, so the key and index clauses follow
            // the column list directly.
            sb.Append(TypeColumnsList());

            if (PrimaryKey != null)
            {
                // For a nonclustered hash key on [Id] with BucketCount 1024, the key clause
                // becomes ",<Cr><Tab><Tab>PRIMARY KEY NONCLUSTERED HASH ([Id]) WITH (BUCKET_COUNT
                // = 1024)".
                sb.AppendFormat(",{0}{1}{1}PRIMARY KEY", Formater.Cr, Formater.Tab);

                if (PrimaryKey.IsClustered)
                {
                    sb.AppendFormat(" CLUSTERED");
                }
                else
                {
                    sb.AppendFormat(" NONCLUSTERED");
                }

                // HASH is written only when the compatibility option, cast to int, is at least 120
                // and the key is a Sql2014PrimaryKey flagged IsHashIndex. The same test guards
                // BUCKET_COUNT below, so the two appear together or not at all.
                if ((int)Formater.Options.ScriptCompatibility >= 120
                    && PrimaryKey is Sql2014PrimaryKey
                    && (PrimaryKey as Sql2014PrimaryKey).IsHashIndex)
                {
                    sb.Append(" HASH");
                }

                // A null or empty ColList leaves out the parenthesised column list.
                if (!string.IsNullOrEmpty(PrimaryKey.ColList))
                {
                    sb.AppendFormat(" ({0})", PrimaryKey.ColList);
                }
                if ((int)Formater.Options.ScriptCompatibility >= 120
                    && PrimaryKey is Sql2014PrimaryKey
                    && (PrimaryKey as Sql2014PrimaryKey).IsHashIndex)
                {
                    sb.AppendFormat(" WITH (BUCKET_COUNT = {0})", (PrimaryKey as Sql2014PrimaryKey).BucketCount);
                }
            }

            if (Indexes.Count > 0)
            {
                foreach (SqlIndex item in Indexes)
                {
                    sb.AppendFormat(",{0}{1}INDEX [{2}] ", Formater.Cr, Formater.Tab, item.Name);

                    if (item.IsClustered)
                    {
                        sb.AppendFormat(" CLUSTERED");
                    }
                    else
                    {
                        sb.AppendFormat(" NONCLUSTERED");
                    }

                    // Unlike the primary key clause, the index HASH keyword does not depend on the
                    // compatibility option.
                    if (item.IsHashIndex)
                    {
                        sb.AppendFormat(" HASH");
                    }

                    sb.AppendFormat("{0}({0}{1}{2}{0}){0}", Formater.Cr, Formater.Tab, item.ColList);

                    // BUCKET_COUNT is written only when the count is above zero, so an index with
                    // a zero count gets no WITH clause.
                    if (item.BucketCount > 0)
                    {
                        sb.AppendFormat("WITH ( BUCKET_COUNT = {1})", Formater.Cr, item.BucketCount);
                    }
                }
            }

            // Closes the parenthesis opened by "AS TABLE (", so the body ends "<Cr>)<Cr>WITH
            // (MEMORY_OPTIMIZED = ON)".
            sb.AppendFormat("{0}){0}WITH (MEMORY_OPTIMIZED = ON)", Formater.Cr);

            return sb.ToString();
        }

        /// <summary>
        /// These overrides make the child objects this table type creates through the base
        /// factories into 2014 types.
        /// </summary>
        internal override Sql2008CDCInformation CreateCdcInformation()
        {
            return new Sql2014CdcInformation();
        }

        internal override SqlColumn CreateColumn()
        {
            return new Sql2014Column();
        }
        internal override SqlIndex CreateIndex()
        {
            return new Sql2014Index();
        }

        internal override SqlUnique CreateUnique()
        {
            return new Sql2014Unique();
        }

        internal override SqlPrimaryKey CreatePrimaryKey()
        {
            return new Sql2014PrimaryKey();
        }

        internal override Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2014XmlIndex();
        }
        
        internal override SqlStatistics CreateStatistics()
        {
            return new Sql2014Statistics();
        }

        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2014Partition();
        }

    }
}
