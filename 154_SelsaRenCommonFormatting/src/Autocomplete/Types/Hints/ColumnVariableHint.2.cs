/*
 * A column hint given only by a name and a type text, with an identity flag. Its parent hint's
 * display name acts as the qualifier. It always reports that it comes from the script, and it has
 * no table name and no children.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class ColumnVariableHint : NamedHint, IColumnHint
    {
        private readonly string m_description;
        private bool m_idIdentity = false;

        internal ColumnVariableHint(string name, string type, IHint parent, HintDataSource dataSource)
            : base(name, HintType.Column, parent, dataSource)
        {
            m_description = type;
        }
        internal ColumnVariableHint(string name, string type, bool isIdentity, IHint parent, HintDataSource dataSource)
            : base(name, HintType.Column, parent, dataSource)
        {
            m_description = type;
            m_idIdentity = isIdentity;
        }

        public override string DisplayName
        {
            get { return name; }
        }
        public override string Description
        {
            get { return m_description; }
        }

        public override bool HasChilds
        {
            get { return false; }
        }

        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        public bool IsIdentity
        {
            set { m_idIdentity = value; }
            get { return m_idIdentity; }
        }


        internal override void LoadSubItems()
        {
            // do nothing
        }
        /// <summary>
        /// Only a variable name that has no other parts can qualify these columns. Its name part
        /// must equal the parent's display name, ignoring case; a parent whose display name is
        /// empty never matches.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            if (!inName.IsVariable)
                return false;

            if (!inName.HasOnlyName)
                return false;

            string parentName = Parent.DisplayName;
            if (string.IsNullOrEmpty(parentName))
                return false;

            // This CheckName overload does not reject variables, which is why it can be used after
            // the variable test above.
            return CheckName(parentName, inName, true);
        }
        
        /// <summary>
        /// Appends the Column part and this hint's name to the parent's full name, then applies
        /// RemoveEnteredParts with the typed name. Without a parent, falls back to the name-only
        /// GetFullName.
        /// </summary>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                ObjectNamePart[] parts;
                ObjectName fullName = ((BaseHint)(object)Parent).GetFullName(out parts);

                List<ObjectNamePart> objectNameParts = new List<ObjectNamePart>(parts);
                objectNameParts.Add(ObjectNamePart.Column);

                fullName.ColumnName = name;

                ObjectNameHelper.RemoveEnteredParts(fullName, objectNameParts.ToArray(), inputName, ignoreCase);

                return fullName;
            }
            else
            {
                return GetFullName(inputName, ignoreCase);
            }

        }
        public ObjectName TableName
        {
            get { return null; }
        }
        public bool FromScript
        {
            get { return true; }
        }
    }
}
