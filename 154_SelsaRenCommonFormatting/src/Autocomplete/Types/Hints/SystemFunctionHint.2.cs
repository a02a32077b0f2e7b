using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Built-in function or keyword entry. Its HTML description serves as the script pane.
	/// </summary>
	internal class SystemFunctionHint : NamedHint
	{
		private readonly bool m_isAllowedQuoteName;
		private readonly bool m_hasParameters;
		/// <summary>
		/// The constructor overwrites this initializer, so a null description stays null.
		/// </summary>
		private readonly string m_description = string.Empty;
		private List<string[]> m_structure = new List<string[]>();

		public SystemFunctionHint(string name, string description, bool hasParameters, HintType hintType, HintDataSource dataSource)
			: base(name, hintType, dataSource)
		{
			m_description = description;
			m_hasParameters = hasParameters;
		}

		public SystemFunctionHint(string name, string description, bool hasParameters, HintType hintType, HintDataSource dataSource, bool isAllowedQuoteName)
			: this(name, description, hasParameters, hintType, dataSource)
		{
			m_isAllowedQuoteName = isAllowedQuoteName;
		}

		public List<string[]> Structure
		{
			get { return m_structure; }
			set { m_structure = value; }
		}

		public override string Description
		{
			get { return string.Empty; }
		}

		public override string ObjectScript
		{
			get
			{
				// The description, not a CREATE script, is what fills the script pane, rendered as
				// HTML.
				return m_description;
			}
		}

		public override bool ObjectScriptInHtml
		{
			get
			{
				return true;
			}
		}

		public override bool HasChilds
		{
			get
			{
				return false;
			}
		}

		internal override bool IsAllowedQuoteName
		{
			get
			{
				return m_isAllowedQuoteName;
			}
		}

		internal bool HasParameters
		{
			get
			{
				return m_hasParameters;
			}
		}

		internal override void LoadSubItems()
		{
		}
	}
}
