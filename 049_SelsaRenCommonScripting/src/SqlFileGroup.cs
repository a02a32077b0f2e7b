/*
 * Models a database filegroup and renders its creation as text rather than to a stream. The text
 * is an ALTER DATABASE ... ADD FILEGROUP batch, optionally marked for memory-optimized data. It
 * can be followed by separate GO-delimited batches that make the filegroup read-only or the
 * default.
 */
using System.Text;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class used for representing sql filegroup
    /// </summary>
    public class SqlFileGroup : SqlObject
    {
        #region privates

        private bool isDefault = false;
        private bool isReadOnly = false;

        private bool containsMemoryOptimizedData = false;

        #endregion privates

        #region constructors

        internal SqlFileGroup()
            : base()
        {
        }

        #endregion constructors

        public override string ObjectClassName
        {
            get { return "File Group"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializableAttribute]
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializableAttribute]
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        public bool ContainsMemoryOptimizedData
        {
            get
            {
                return this.containsMemoryOptimizedData;
            }
            set
            {
                this.containsMemoryOptimizedData = value;
            }
        }

        /// <summary>
        /// Inserted verbatim after ALTER DATABASE in every generated batch; no quoting is applied
        /// here.
        /// </summary>
        internal string Description { get; set; }

        /// <summary>
        /// Closing brackets in Name are doubled to stay inside [ ], so fg]1 becomes [fg]]1], and a
        /// null Name gives []. With Description [db] and both flags set, the result is ALTER
        /// DATABASE [db] and ADD FILEGROUP, then GO with a READONLY modify, then GO with a DEFAULT
        /// modify, each on its own line. Always returns true.
        /// </summary>
        public override bool ScriptCreate(out string script)
        {
            StringBuilder builder = new StringBuilder();
            string escapedName = Name == null ? null : Name.Replace("]", "]]");

            builder.AppendLine("ALTER DATABASE " + Description);
            string containsMemoryOptimizedDataClause = string.Empty;

            if (this.containsMemoryOptimizedData)
            {
                containsMemoryOptimizedDataClause = " CONTAINS MEMORY_OPTIMIZED_DATA";
            }

            builder.AppendLine("ADD FILEGROUP [" + escapedName + "]" + containsMemoryOptimizedDataClause);

            // Read-only is applied before default, each in its own batch after a GO line.
            if (IsReadOnly)
            {
                builder.AppendLine("GO");
                builder.AppendLine("ALTER DATABASE " + Description);
                builder.AppendLine("MODIFY FILEGROUP [" + escapedName + "] READONLY;");
            }

            if (IsDefault)
            {
                builder.AppendLine("GO");
                builder.AppendLine("ALTER DATABASE " + Description);
                builder.AppendLine("MODIFY FILEGROUP [" + escapedName + "] DEFAULT;");
            }

            script = builder.ToString();
            return true;
        }

        /// <summary>
        /// Adds nothing of its own to the base stream script.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            return base.ScriptCreate(script);
        }
    }
}
