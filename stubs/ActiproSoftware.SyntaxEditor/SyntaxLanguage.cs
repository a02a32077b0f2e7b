// Stand-in for the Actipro SyntaxEditor language (not served on NuGet): a language definition loaded once and given to documents, which colour their HTML export by it.
namespace ActiproSoftware.SyntaxEditor
{
	public class SyntaxLanguage
	{
		internal string Definition { get; set; }

		/// <summary>
		/// The Key the definition's root gives the language; null when it names none
		/// </summary>
		public string Key
		{
			get
			{
				try
				{
					return (string)System.Xml.Linq.XElement.Parse(Definition).Attribute("Key");
				}
				catch (System.Xml.XmlException)
				{
					return null;
				}
			}
		}
	}
}
