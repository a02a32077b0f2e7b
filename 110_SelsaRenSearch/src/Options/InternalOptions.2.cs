/*
 * Groups the internal settings for object search and text search, each serialized under its own
 * named element. The constructor creates both sections up front, so a new instance already has
 * both sections.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.Search.Options
{
/// <summary>
/// These options are used to store internal options 
/// and parameters that are filled by application during run time
/// </summary>
[Serializable]
public class InternalOptions
{
	#region Members
    /// <summary>
    /// Holds the object-search options and backs the DatabaseObjectSearchOptionsInternal property.
    /// </summary>
    private Internal.DatabaseObjectSearchOptionsInternal m_databaseTextSearchOptionsInternal;
    /// <summary>
    /// Holds the text-search options and backs the DatabaseTextSearchOptionsInternal property.
    /// </summary>
    private DatabaseTextSearchOptionsInternal m_databaseObjectSearchOptionsInternal;
	#endregion
	#region Properties

	/// <summary>
	/// The Internal prefix selects the class from the SelsaRen.Search.Options.Internal namespace,
	/// whose constructor creates an empty history list.
	/// </summary>
	[XmlElement(ElementName = "DatabaseObjectSearchOptionsInternal", IsNullable = false)]
    public Internal.DatabaseObjectSearchOptionsInternal DatabaseObjectSearchOptionsInternal
	{
		get { return m_databaseTextSearchOptionsInternal; }
        set { m_databaseTextSearchOptionsInternal = value; }
	}

    [XmlElement(ElementName = "DatabaseTextSearchOptionsInternal", IsNullable = false)]
    public DatabaseTextSearchOptionsInternal DatabaseTextSearchOptionsInternal
	{
		get { return m_databaseObjectSearchOptionsInternal; }
        set { m_databaseObjectSearchOptionsInternal = value; }
	}
	#endregion

	public InternalOptions()
	{	
		m_databaseTextSearchOptionsInternal = new Internal.DatabaseObjectSearchOptionsInternal();
        m_databaseObjectSearchOptionsInternal = new DatabaseTextSearchOptionsInternal();
	}
}
}
