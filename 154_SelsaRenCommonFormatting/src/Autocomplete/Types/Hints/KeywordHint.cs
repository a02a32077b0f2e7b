/*
 * Supplies an autocomplete entry for a keyword. Prefix matching comes from NamedHint, its
 * description is null, and it has no children or quoting.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{	
	/// <summary>
    /// Represents keyword hint.
    /// </summary>
	internal class KeywordHint : NamedHint
	{
		internal KeywordHint(string name, HintDataSource dataSource)
            : base(name, HintType.Keyword, dataSource)
        {
        }
        public override string Description
        {
            get
            {
                return null;
            }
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
		/// Keywords have no children, so there is nothing to load.
		/// </summary>
		internal override void LoadSubItems()
		{
			//Does nothing
		}
	}
}
