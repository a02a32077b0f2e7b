using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents a hint for column named as local variable. (e.g @Column)
    /// </summary>
    internal class ColumnVariableHint : NamedHint, IColumnHint
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">name of local variable</param>
        /// <param name="type">type of the local variable</param>
        /// <param name="parent">parent of the hint in hint collection</param>
        /// <param name="dataSource">datasource that holds this hint</param>
        internal ColumnVariableHint(string name, string type, IHint parent, HintDataSource dataSource)
            : base(name, HintType.Column, parent, dataSource)
        {
            Description = type;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">name of local variable</param>
        /// <param name="type">type of the local variable</param>
        /// <param name="parent">parent of the hint in hint collection</param>
        /// <param name="dataSource">datasource that holds this hint</param>
        /// <param name="isIdentity">indicated whether column is Identity column</param>
        internal ColumnVariableHint(string name, string type, bool isIdentity, IHint parent, HintDataSource dataSource)
            : base(name, HintType.Column, parent, dataSource)
        {
            Description = type;
            IsIdentity = isIdentity;
        }
        #endregion//Constructor

        #region Non public members and properties

        /// <summary>
        /// <value>true</value>if quote is allowed in hints names.
        /// </summary>
        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        #endregion

        #region IColumnHint members

        /// <summary>
        /// Gets or sets a value if column is identity
        /// </summary>
        public bool IsIdentity { get; set;}
        /// <summary>
        /// Gets a value that indicates whether the column is derrived from script or from server 
        /// </summary>
        public bool FromScript
        {
            get { return true; }
        }

        /// <summary>
        /// Gets column with its name
        /// </summary>
        /// <param name="inputName">column name</param>
        /// <param name="ignoreCase">is column name case insensitive</param>
        /// <returns>full column name</returns>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                var nameParts = ((BaseHint)Parent).GetFullName(out var parts);
                var colParts = new ObjectNamePart[parts.Length + 1];
                parts.CopyTo(colParts, 0);
                colParts[parts.Length] = ObjectNamePart.Column;

                // The raw variable name is used as the column part, appended after the parent's
                // own name parts.
                nameParts.ColumnName = name;
                ObjectNameHelper.RemoveEnteredParts(nameParts, colParts, inputName, ignoreCase);

                return nameParts;
            }

            return GetFullName(inputName, ignoreCase);
        }

        /// <summary>
        /// Gets table name in case of this is hint child
        /// </summary>
        public ObjectName TableName
        {
            get { return null; }
        }

        /// <summary>
        /// Gets column type description
        /// </summary>
        public override string Description { get; }

        /// <summary>
        /// Gets hint display name
        /// </summary>
        public override string DisplayName
        {
            get { return name; }
        }

        /// <summary>
        /// Returns a value that indicates whether hint has child hints
        /// </summary>
        public override bool HasChilds
        {
            get { return false; }
        }

        /// <summary>
        /// Checks whether has given partial name
        /// </summary>
        /// <param name="name">object name object</param>
        /// <returns>true if local variable object has such name</returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {

            // Only a variable reference can match, which is the reverse of the BaseHint Check*
            // helpers.
            if (!name.IsVariable)
            {
                return false;
            }

            //In this case local variable object can not have schema name
            //Can not have linked server name
            if (!name.HasOnlyName)
            {
                return false;
            }

            // The parent's display name stands in for the object name. Parent must not be null
            // here.
            string objectName = Parent.DisplayName;

            if (String.IsNullOrEmpty(objectName))
            {
                return false;
            }

            // Matching is case-insensitive, and an empty entered name matches any parent.
            return BaseHint.CheckName(objectName, name, true);
        }

        /// <summary>
        /// Subitems are not loaded because this hint does not have subitems
        /// </summary>
        internal override void LoadSubItems()
        {
            // E.g. suppresed by an empty implementation.
        }



        #endregion IColumnHint
    }
}
