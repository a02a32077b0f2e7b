using System;
using System.Collections.Generic;

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{

    /// <summary>
    /// Hint from script.
    /// </summary>
    internal class ScriptObjectHint :
        BaseHint
    {
        #region Private members

        /// <summary>
        /// The script object.
        /// </summary>
        private readonly ScriptObject m_scriptObject;

        /// <summary>
        /// The filter for child hints.
        /// </summary>
        private readonly ColumnHintsFilter m_columnHintsFilter;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptObjectHint"/> class. 
        /// </summary>
        /// <param name="scriptObject">
        /// The script object.
        /// </param>
        /// <param name="hintDataSource">
        /// The data source.
        /// </param>
        /// <param name="parent">
        /// The parent hint.
        /// </param>
        internal ScriptObjectHint(ScriptObject scriptObject,
            HintDataSource hintDataSource, IHint parent) :
            base(scriptObject.Type, hintDataSource, parent)
        {
            m_scriptObject = scriptObject;
            // Marks the hint as coming from the script so it can be shown apart from metadata
            // hints.
            HintStyle = HintStyle.HintFromScript;
            // The filter keeps a reference back to this hint and decides which child columns stay
            // visible.
            m_columnHintsFilter = new ColumnHintsFilter(this);
        }

        #endregion
        #region Public properties

        public override string DisplayName
        {
            get
            {
                return ScriptObject.Name;
            }
        }

        public override string Description
        {
            get
            {
                return ScriptObject.SchemaName;
            }
        }

        public override string FullDescription
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ObjectScript
        {
            get
            {
                return ScriptObject.Script;
            }
        }
        #endregion

        #region Internal properties

        internal override bool IsAllowedQuoteName
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Internal methods

        internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
        {
            return GetObjectComparerForChild(hintCollection);
        }

        internal static IComparer<IHint> GetObjectComparerForChild(HintCollection hintCollection)
        {
            if (hintCollection != null && hintCollection.Autocomplete != null)
            {
                // Returning null leaves children unsorted when member lists or sorted column lists
                // are turned off in the options.
                if (!hintCollection.Autocomplete.Options.ShowColumnMemberLists ||
                    !hintCollection.Autocomplete.Options.ShowSortedColumnList)
                    return null;
            }
            return new HintComparer(true);
        }

        /// <summary>
        /// Gets a value indicating whether this hint has child hints
        /// </summary>
        public override bool HasChilds
        {
            get
            {
                // Already loaded children answer first; otherwise declared columns or parameters
                // count, and a view is always treated as having children even when none are
                // declared.
                if (Childs != null && Childs.Count > 0)
                    return true;
                if (ScriptObject.Columns.Count > 0 ||
                    ScriptObject.Parameters.Count > 0)
                    return true;
                if (this.ScriptObject.Type == HintType.View)
                    return true;
                return false;
            }
        }

        public override bool HasChildsFiltered
        {
            get
            {
                return m_columnHintsFilter.IsFiltered;
            }
        }

        /// <summary>
        /// Gets the script object.
        /// </summary>
        /// <returns>The script object.</returns>
        public ScriptObject ScriptObject
        {
            get
            {
                return m_scriptObject;
            }
        }

        /// <summary>
        /// The script object has parameters.
        /// </summary>
        internal bool HasParameters
        {
            get
            {
                if (this.ScriptObject.Parameters.Count > 0)
                    return true;
                return false;
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Loads the sub items.
        /// </summary>
        internal override void LoadSubItems()
        {
            // do not load columns for datatypes becaus otherwise comparison with DatabaseGroup
            // wont work and STATIC hint will not be available for any .net type
            if (ScriptObject.Type == HintType.DataType)
                return;

            foreach (BaseScriptObject.BaseColumn column in this.ScriptObject.Columns)
            {
                Childs.Add(new ScriptColumnHint(column, this.ScriptObject, DataSource, this));
            }

            foreach (BaseScriptObject.BaseColumn parameter in ScriptObject.Parameters)
            {
                Childs.Add(new ScriptParameterHint(parameter, this.ScriptObject, DataSource, this));
            }
        }

        /// <summary>
        /// Gets a value indicating whether <i>value</i> matching this 
        /// <see cref="ScriptObject"/>.
        /// </summary>
        /// <param name="partialName">The string object to be matched.</param>
        /// <param name="isQuotedName">True if partial name is quoted</param>
        /// <returns>
        /// True if any object contained in <i>value</i> matches this 
        /// <see cref="ScriptObject"/>.
        /// </returns>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(this.ScriptObject.Name, partialName, 
                CommonHelper.IsCaseInsensitiveDb(this.ScriptObject.DbDescription), isQuotedName);
        }

        /// <summary>
        /// Filter child columns.
        /// </summary>
        /// <param name="isParentChecked">
        /// True if parent is checked.
        /// </param>
        /// <param name="partialName">Partial name from an editor</param>
        /// <param name="unquotedName">Unquoted name from the last query table</param>
        /// <returns>
        /// True if this object or any child columns are checked.
        /// </returns>
        internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
        {
            // Objects that cannot own columns pass the parent's state through unchanged.
            if (!ObjectHint.IsColumnedHint(HintType))
                return isParentChecked;

            return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
        }

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="name">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // skip if DbDescription name and current Description name are not equal
            if (string.IsNullOrEmpty(name.DatabaseName))
            {
                // With no typed database, a script object from a database other than the current
                // metadata database is hidden; a data source without metadata skips this check.
                IMetadataHintDataSource metadataSource = DataSource as IMetadataHintDataSource;
                if (metadataSource != null)
                {
                    MetadataHelper metadata = metadataSource.Metadata;
                    if (metadata != null)
                    {
                        DbDescription dbDescription = metadata.Description;
                        if (dbDescription != null)
                        {
                            // The database name comparison here always ignores case, unlike the
                            // schema check further down.
                            if (!string.Equals(m_scriptObject.DatabaseName, dbDescription.Name,
                                StringComparison.OrdinalIgnoreCase))
                                return false;
                        }
                        else
                            return false;
                    }
                }
            }
            //skip if current name is not empty
            if (!string.IsNullOrEmpty(name.Name))
                return false;
            if (!CheckDatabaseName(this.ScriptObject.DatabaseName, name))
                return false;
            if (!CheckSchemaName(this.ScriptObject.SchemaName, CommonHelper.IsCaseInsensitiveDb(this.ScriptObject.DbDescription), name))
                return false;
            return true;
        }

        internal override ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            ObjectName result = new ObjectName();
            result.Name = this.ScriptObject.Name;
            result.SchemaName = this.ScriptObject.SchemaName;
            result.DatabaseName = this.ScriptObject.DatabaseName;
            // Parts run from server to name in the same order as the fields set above; column
            // hints append Column to this list.
            parts = new ObjectNamePart[] { ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Schema, ObjectNamePart.Name };

            // The server is taken from the description only when one exists and is otherwise left
            // unset.
            if (this.ScriptObject.DbDescription != null)
                result.ServerName = this.ScriptObject.DbDescription.ServerName;
            return result;
        }
        #endregion
    }
}
