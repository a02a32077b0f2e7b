using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The class representing the SQL Server 2016 external file format
    /// </summary>
    public class Sql2016ExternalFileFormat : SqlObject, ISql2016Object
    {
        #region fields
        private string formatType;
        private string serdeMethod;
        private string dataCompression;
        private string fieldTerminator;
        private string stringDelimiter;
        private string dateFormat;
        private bool useTypeDefault;
        private string rowTerminator;
        private string encoding;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        internal Sql2016ExternalFileFormat()
        {
            this.InitOrder();
        }


        #region object Overrides

        /// <summary>
        /// Gets the external file format class name
        /// </summary>
        public override string ObjectClassName
        {
            get { return "External File Format"; }
        }

        /// <summary>
        /// Gets the external file format class
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.ExternalFileFormat; }
        }
        #endregion

        /// <summary>
        /// Gets the qualified name of the file format - always in square brackets
        /// </summary>
        public override string QualifiedName
        {
            // Built from the bare name only, so no schema prefix appears in the CREATE, the DROP
            // or messages.
            get { return Formater.SquareQuoted(base.Name);}
        }

        #region public properties

        /// <summary>
        /// Gets or sets the source type
        /// </summary>
        [XmlSerializable]
        public string FormatType
        {
            get { return this.formatType; }
            set { this.formatType = value; }
        }

        /// <summary>
        /// Gets or sets the SERDE_METHOD
        /// </summary>
        [XmlSerializable]
        public string SerdeMethod
        {
            get { return this.serdeMethod; }
            set { this.serdeMethod = value; }
        }

        /// <summary>
        /// Gets or sets the ROW_TERMINATOR
        /// </summary>
        [XmlSerializable]
        public string RowTerminator
        {
            get { return this.rowTerminator; }
            set { this.rowTerminator = value; }
        }

        /// <summary>
        /// Gets or sets the ENCODING
        /// </summary>
        [XmlSerializable]
        public string Encoding
        {
            get { return this.encoding; }
            set { this.encoding = value; }
        }

        /// <summary>
        /// Gets or sets the data compression type
        /// </summary>
        [XmlSerializable]
        public string DataCompression
        {
            get { return this.dataCompression; }
            set { this.dataCompression = value; }
        }

        /// <summary>
        /// Gets or sets the FIELD_TERMINATOR
        /// </summary>
        [XmlSerializable]
        public string FieldTerminator
        {
            get { return this.fieldTerminator; }
            set { this.fieldTerminator = value; }
        }

        /// <summary>
        /// Gets or sets the STRING_DELIMITER
        /// </summary>
        [XmlSerializable]
        public string StringDelimiter
        {
            get { return this.stringDelimiter; }
            set { this.stringDelimiter = value; }
        }

        /// <summary>
        /// Gets or sets the DATE_FORMAT
        /// </summary>
        [XmlSerializable]
        public string DateFormat
        {
            get { return this.dateFormat; }
            set { this.dateFormat = value; }
        }

        /// <summary>
        /// Gets or sets the USE_TYPE_DEFAULT
        /// </summary>
        [XmlSerializable]
        public bool UseTypeDefault
        {
            get { return this.useTypeDefault; }
            set { this.useTypeDefault = value; }
        }

        #endregion

        #region methods

        #region scripting

        /// <summary>
        /// Generates the create script
        /// </summary>
        /// <param name="script">
        /// StreamWrite stream where to write
        /// </param>
        /// <remarks>
        /// Inherited from <see cref="SelsaRen.Common.Shared.IScriptableObject"/>.
        /// </remarks>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Below SQLVersion130, and unless the target is Azure12 compatible, nothing is written
            // and true is returned.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016
                        && (!Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility)))
            {
                return true;
            }

            // message
            script.Write(Formater.ProcessSummary(
                                ScriptActionType.Create, this));

            // script create
            this.ScriptCheckBeforeCreate(script);

            // primary script statement
            StringBuilder text = new StringBuilder();
            // Opens the WITH list whose parenthesis is closed at the end of the method.
            // Formater.Cr separates the lines.
            text.AppendFormat("CREATE EXTERNAL FILE FORMAT {0}{1}WITH ({2}", this.QualifiedName, Formater.Cr, Formater.Cr);
            // FORMAT_TYPE is written bare, not quoted, as a keyword. It is always present, so
            // every later option can start with a comma.
            text.AppendFormat(CultureInfo.InvariantCulture, "{0}FORMAT_TYPE = {1}", Formater.Tab, this.FormatType);

            // Case-insensitive match. FORMAT_OPTIONS appear only for delimited text. A null
            // FormatType compares unequal, so no options block is written.
            if (string.Compare(this.FormatType, "DELIMITEDTEXT", true) == 0)
            {
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}FORMAT_OPTIONS (", Formater.Cr, Formater.Tab);

                // USE_TYPE_DEFAULT is always written first. The options list is therefore never
                // empty, and each optional entry can start with a comma.
                text.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}{1}USE_TYPE_DEFAULT = {2}",
                                    Formater.Cr, Formater.Tab, this.UseTypeDefault ? "TRUE" : "FALSE");

                // Null or empty options are omitted. Single quotes are doubled for the literal,
                // for example it's becomes 'it''s'.
                if (!string.IsNullOrEmpty(this.FieldTerminator))
                    text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}{1}FIELD_TERMINATOR = '{2}'",
                                        Formater.Cr, Formater.Tab, this.FieldTerminator.Replace("'", "''"));

                if (!string.IsNullOrEmpty(this.DateFormat))
                    text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}{1}DATE_FORMAT = '{2}'",
                                        Formater.Cr, Formater.Tab, this.DateFormat.Replace("'", "''"));

                if (!string.IsNullOrEmpty(this.StringDelimiter))
                    text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}{1}STRING_DELIMITER = '{2}'",
                                        Formater.Cr, Formater.Tab, this.StringDelimiter.Replace("'", "''"));

                if (!string.IsNullOrEmpty(this.Encoding))
                    text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}{1}Encoding = '{2}'",
                                        Formater.Cr, Formater.Tab, this.Encoding.Replace("'", "''"));

                // Closes FORMAT_OPTIONS. For a "|" terminator with no other options, the block
                // reads FORMAT_OPTIONS (USE_TYPE_DEFAULT = FALSE, FIELD_TERMINATOR = '|'), split
                // over lines.
                text.AppendFormat(CultureInfo.InvariantCulture, "{0}{1})", Formater.Cr, Formater.Tab);
            }

            // SERDE_METHOD and DATA_COMPRESSION sit outside FORMAT_OPTIONS, so they are written
            // for any format type when set.
            if (!string.IsNullOrEmpty(this.SerdeMethod))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}SERDE_METHOD = '{2}'",
                                    Formater.Cr, Formater.Tab, this.SerdeMethod.Replace("'", "''"));

            if (!string.IsNullOrEmpty(this.DataCompression))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}DATA_COMPRESSION = '{2}'",
                                    Formater.Cr, Formater.Tab, this.DataCompression.Replace("'", "''"));

            // Closes the WITH list, then the batch delimiter follows.
            text.AppendFormat("{0}){1}", Formater.Cr, Formater.Delimiter);

            script.Write(text.ToString());
            script.Flush();
            return base.ScriptCreate(script);
        }


        /// <summary>
        /// Gets the statement that checks do object exists
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                // Matches on the bare Name, not the bracketed QualifiedName.
                return string.Format(CultureInfo.InvariantCulture,
                       "EXISTS(SELECT * FROM sys.external_file_formats WHERE [name] = N{0})",
                       Formater.SqlQuoted(this.Name));
            }
        }


        /// <summary>
        /// Generate the drop statement
        /// </summary>
        /// <param name="script">StreamWrite stream where to write</param>
        /// <remarks>
        /// Inherited from <see cref="SelsaRen.Common.Shared.IScriptableObject"/>.
        /// </remarks>
        public override bool ScriptDrop(StreamWriter script)
        {
            // Same version gate as ScriptCreate for this class.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016
                        && (!Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility)))
            {
                return true;
            }

            // script this only  if it isn't scripted before
            if (!base.ScriptDrop(script))
                return false;

            // check do we are script system objects
            if (this.IsSystemObject)
                return true;

            // message
            script.Write(Formater.ProcessSummary(
                                ScriptActionType.Drop, this));

            // script drop
            this.ScriptCheckBeforeDrop(script);

            // script primary script statement
            script.Write("DROP EXTERNAL FILE FORMAT " + QualifiedName + ";");

            // script delimiter and new line
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }
        #endregion scripting
        #endregion methods
    }
}
