using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Defines the SQL Server 2016 full-text index
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: derived from ISql2012SubObject
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: derived from ISql2005CommentedObject, ISql2005FullTextIndex
    /// </para>
    /// </summary>
    public class Sql2016FulltextIndex : Sql2014FulltextIndex
    {

        /// <summary>
        /// Creates an instance of a table-specific fulltext index column
        /// </summary>
        /// <returns></returns>
        override protected internal SqlFulltextIndexColumn CreateColumn()
        {
            // Returns the 2016 column so the columns of a full-text index match the release of the
            // index.
            return new Sql2016FulltextIndexColumn();
        }
    }

    /// <summary>
    /// Defines the SQL Server 2016 full-text index column
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes
    /// </para>
    /// </summary>
    public class Sql2016FulltextIndexColumn : Sql2014FulltextIndexColumn
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 index
    /// <para>SQL Server 2016 defines the types:
    /// new in 2016: No change
    /// For SQL Server 2014: No change
    /// For SQL Server 2012: new properties: IndexID
    /// For SQL Server 2008: new objects: index, primary key, unique constraint
    /// For SQL Server 2005: new objects: index, primary key, unique constraint</para>
    /// </summary>
    public class Sql2016Index : Sql2014Index, ISql2016IndexedConstraint
    {
        #region generated index properties

        /// <summary>
        /// Both values are used only when the index is a columnstore index; on any other index they
        /// are kept but never scripted.
        /// </summary>
        private int compressionDelay;
        private byte dataCompression;

        /// <summary>
        /// Gets or sets compression delay property for columnstore index
        /// </summary>
        [XmlSerializable]
        public int CompressionDelay
        {
            get { return compressionDelay; }
            set { compressionDelay = value; }
        }

        /// <summary>
        /// Gets or sets DataCompression property for columnstore index
        /// </summary>
        [XmlSerializable]
        public byte DataCompression
        {
            get { return dataCompression; }
            set { dataCompression = value; }
        }

        #endregion
        /// <summary>
        ///Creates table-specific partition info
        /// </summary>
        /// <returns>Instance of the Sql2016Partition class</returns>
        override internal Sql2008Partition CreatePartition()
        {
            return new Sql2016Partition();
        }

        /// <summary>
        /// Creates table-specific index column
        /// </summary>
        /// <returns></returns>
        override internal SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2016IndexColumn();
        }

        /// <summary>
        /// Overrides IndexOptions
        /// </summary>
        /// <returns></returns>
        protected override string GetScriptIndexOptions()
        {
            // The base options come first and the columnstore options are added after them, joined
            // by a comma.
            string script = base.GetScriptIndexOptions();
            string add = "";

            // For a rowstore index the base text is returned unchanged, whatever delay or
            // compression values are stored.
            if (IsColumnstoreIndex)
            {
                // A delay of 0 is left out; any other value, negative ones included, is written.
                if (CompressionDelay != 0)
                {
                    // Formatted with the current culture; an int prints without group separators,
                    // so the output is plain digits.
                    add += string.Format("COMPRESSION_DELAY = {0}", CompressionDelay);
                }

                // Only a stored value of 4 adds the archive option; every other compression value
                // adds nothing here.
                if (DataCompression == 4)
                {
                    // The comma is added only when a delay was written first, so the text never
                    // starts with a separator.
                    if (!string.IsNullOrEmpty(add))
                    {
                        add += ", ";
                    }
                    add += "DATA_COMPRESSION = COLUMNSTORE_ARCHIVE";
                }

                // Example: a delay of 10 with compression 4 and base options "FILLFACTOR = 80"
                // gives "FILLFACTOR = 80, COMPRESSION_DELAY = 10, DATA_COMPRESSION =
                // COLUMNSTORE_ARCHIVE".
                if (!string.IsNullOrEmpty(add))
                {
                    // An empty or null base result returns only the added options, so no comma
                    // comes first.
                    if (string.IsNullOrEmpty(script))
                    {
                        return add;
                    }
                    else
                    {
                        return script + ", " + add;
                    }
                }
            }

            // Reached when the index is not columnstore or nothing was added; the base result is
            // passed back as it was, null included.
            return script;
        }

    }

    /// <summary>
    /// Defines the SQL Server 2016 index column
    /// </summary>
    public class Sql2016IndexColumn : Sql2014IndexColumn
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 order column
    /// </summary>
    public class Sql2016OrderColumn : Sql2014OrderColumn
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 stop word
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes
    /// </para>
    /// </summary>
    public class Sql2016StopWord : Sql2014StopWord
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 search property
    /// <para>SQL Server 2008 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes 
    /// </para>
    /// </summary>
    public class Sql2016SearchProperty : Sql2014SearchProperty
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 statistics
    /// For SQL Server 2005: Derived from ISql2005CommentedObject
    /// For SQL Server 2008: no changes
    /// For SQL Server 2012: no changes
    /// </summary>
    public class Sql2016Statistics : Sql2014Statistics
    {

    }

    /// <summary>
    ///  Defines key-value pair of int
    /// </summary>
    public class Sql2016PartitionFunctionValue : Sql2014PartitionFunctionValue
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 permission
    /// Combination added: ADMINISTER BULK OPERATIONS for Server, ADMINISTER DATABASE BULK OPERATIONS for Database
    /// For SQL Server 2012: no changes
    /// For SQL Server 2005: no changes
    /// For SQL Server 2008: no changes
    /// </summary>
    public class Sql2016Permission : Sql2014Permission
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 parameter
    /// <para>SQL Server 2012 defines the types:
    /// 
    /// For SQL Server 2012: derviced from ISql2012Object
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016Parameter : Sql2014Parameter
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 partition
    /// <para>SQL Server 2008 defines the types:
    /// 
    /// For SQL Server 2012: derived from ISql2012SubObject
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes 
    /// </para>
    /// </summary>
    public class Sql2016Partition : Sql2014Partition
    {

    }

    #region keys
    /// <summary>
    /// Defines the SQL Server 2016 primary key
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: new parameter IdexID
    /// For SQL Server 2008: new objects CIX and NCIX
    /// For SQL Server 2005: new objects CIX and NCIX</para>
    /// </summary>
    public class Sql2016PrimaryKey : Sql2014PrimaryKey, ISql2016IndexedConstraint
    {
        #region Methods

        /// <summary>
        /// Creates table-specific partition store
        /// </summary>
        /// <returns></returns>
        override internal Sql2008Partition CreatePartition()
        {
            // The primary key builds the same 2016 partition and index column classes as
            // Sql2016Index, so key and index script alike.
            return new Sql2016Partition();
        }

        /// <summary>
        /// Creates table-specific index column
        /// </summary>
        /// <returns></returns>
        override internal SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2016IndexColumn();
        }
        #endregion
    }

    /// <summary>
    /// Defines the SQL Server 2016 unique constraint
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: new objects CIX and NCIX
    /// For SQL Server 2008: new objects CIX and NCIX
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016Unique : Sql2014Unique, ISql2016IndexedConstraint
    {
        #region Methods

        /// <summary>
        /// Creates table-specific partition store
        /// </summary>
        /// <returns></returns>
        override internal Sql2008Partition CreatePartition()
        {
            // The unique constraint builds the same 2016 child classes as the primary key and the
            // index.
            return new Sql2016Partition();
        }

        /// <summary>
        /// Creates table-specific index column
        /// </summary>
        /// <returns></returns>
        override internal SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2016IndexColumn();
        }
        #endregion
    }

    /// <summary>
    /// Defines the SQL Server 2016 XML index
    /// </summary>
    public class Sql2016XmlIndex : Sql2014XmlIndex
    {
    }

    /// <summary>
    /// File information for an assembly file 
    /// <para>SQL Server 2012 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016AssemblyFile : Sql2014AssemblyFile
    {
        /// <summary>
        /// The internal constructor limits creation of assembly file entries to this assembly.
        /// </summary>
        internal Sql2016AssemblyFile()
        {
        }
    }
    #endregion

    #region CDC Info
    /// <summary>
    /// Captured columns of a database CDC object for SQL Server 2016
    /// </summary>
    public class Sql2016CapturedColumn : Sql2014CapturedColumn
    {

    }

    /// <summary>
    /// CDC information of a database object for SQL Server 2016
    /// </summary>
    public class Sql2016CdcInformation : Sql2014CdcInformation
    {
        /// <summary>
        /// Creates table-specific captured columns
        /// </summary>
        /// <returns></returns>
        override internal Sql2008CapturedColumn CreateCapturedColumn()
        {
            // Returns the 2016 captured column so the CDC data of a table matches the release of
            // the table.
            return new Sql2016CapturedColumn();
        }

    }
    #endregion
}
