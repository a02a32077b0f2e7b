using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SelsaRen.Common.Documenter.Classes.Objects.SharePoint
{
	/// <summary>
	/// SharePoint object
	/// </summary>
	public class SharePointObject
	{
		/// <summary>
		/// Check SharePoint object
		/// </summary>
		[Browsable(false)]
		public bool Checked
		{
			// Reports checked when at least one option is checked, so an empty option list reads
			// as unchecked; setting it overwrites every option with the same value.
			get => Options.Any(o => o.Checked);
			set { foreach (SharePointObjectOption b in Options) { b.Checked = value; } }
		}

		/// <summary>
		/// SharePoint object name
		/// </summary>
		[DisplayName("Objects")]
		public string Name { get; set; }

		/// <summary>
		/// SharePoint object options
		/// </summary>
		[Browsable(false)]
		public List<SharePointObjectOption> Options { get; set; }
	}
}
