/*
 * Supplies an autocomplete entry for a cursor name. The name given to the constructor is its
 * display text and is matched against typed text. It has no description, no children and no
 * quoting, and its full name is just that name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents cursor hint and includes data about cursor.
    /// </summary>
    internal class CursorHint : NamedHint
    {		
        public CursorHint(string name, HintDataSource hintDataSource)
            : base(name, HintType.Cursor, hintDataSource)
        {
        }
		public override string Description
		{
			get { return string.Empty; }
		}
		public override bool HasChilds
        {
            get { return false; }
        }
        internal override bool IsAllowedQuoteName
        {
            get { return false; }
        }
        /// <summary>
        /// Builds a one-part ObjectName holding only the display name, and reports Name as the only
        /// part that was filled.
        /// </summary>
        internal override ObjectName GetFullName(out ObjectNamePart[] parts)
        {
			ObjectName objName = new ObjectName();
			objName.Name = DisplayName;
			parts = new[] { ObjectNamePart.Name };

			return objName;
        }

        internal override void LoadSubItems()
        {
            //Does nothing
        }
    }
}
