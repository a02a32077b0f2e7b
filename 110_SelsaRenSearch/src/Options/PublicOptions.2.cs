using System;
using System.Xml.Serialization;

namespace SelsaRen.Search.Options
{
/// <summary>
/// Search options that are public for users.
/// </summary>
/// <since>2016.4.65</since>
[Serializable]
public class PublicOptions
{
	/// <summary>
	/// Private instance of the SearchOptionsPublic class.
	/// </summary>
	/// <since>2016.4.65</since>
	private SearchOptionsPublic m_searchOptionsPublic;

	/// <summary>
	/// Private instance of the ShortcutOptionsPublic class.
	/// </summary>
	/// <since>2016.4.65</since>
	private ShortcutOptionsPublic m_shortcutOptions;

	/// <summary>
	/// Set/Get SearchOptionsPublic
	/// </summary>
	/// <since>2016.4.65</since>
	[XmlElement(ElementName = "SearchOptionsPublic", IsNullable = false)]
	public SearchOptionsPublic SearchOptionsPublic
	{
		// The setter accepts null, and the serializer may replace the default with the
		// deserialized instance.
		get { return m_searchOptionsPublic; }
		set { m_searchOptionsPublic = value; }
	}

	/// <summary>
	/// Default ShortcutOptionsPublic
	/// </summary>
	[XmlElement(ElementName = "ShortcutOptionsPublic", IsNullable = false)]
	public ShortcutOptionsPublic ShortcutOptionsPublic
	{
		// Same rule as the search section: the default from the constructor can be replaced
		// wholesale on load.
		get { return m_shortcutOptions; }
		set { m_shortcutOptions = value; }
	}

	/// <summary>
	/// Both sections start non-null so a fresh or partly read file still yields usable defaults.
	/// </summary>
	public PublicOptions()
	{
		m_searchOptionsPublic = new SearchOptionsPublic();
		m_shortcutOptions = new ShortcutOptionsPublic();
	}
}
}
