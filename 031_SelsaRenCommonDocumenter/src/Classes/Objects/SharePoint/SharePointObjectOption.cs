using System.ComponentModel;

namespace SelsaRen.Common.Documenter.Classes.Objects.SharePoint
{
	/// <summary>
	/// SharePoint object option
	/// </summary>
	public class SharePointObjectOption
	{
		/// <summary>
		/// Check SharePoint option
		/// </summary>
		[Browsable(false)]
		public bool Checked { get; set; }

		/// <summary>
		/// SharePoint option name
		/// </summary>
		[DisplayName("Options")]
		public string Name { get; set; }
	}
}
