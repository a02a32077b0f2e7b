/*
 * Holds a collation's name, description, code page, locale id and comparison style as plain
 * settable values, filled either directly or from a snapshot. FromXml stores the reader, and
 * InternalLoad copies each saved value into the auto-properties once. Within this class only
 * FromXml, when ForceLoad is set, starts that load. ToXml writes the five values as attributes of
 * one element with no children.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Generic;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{	
public class Collation : SqlObjectBase, ISqlObject
{
	/// <summary>
	/// This dictionary is built on the first read of Properties and then reused, so it keeps the
	/// values from that moment and does not reflect later assignments.
	/// </summary>
	private Dictionary<string, SqlProperty> m_PropertiesValues;

	public int CodePage { get; set; }
	public int ComparisonStyle { get; set; }
	public string Description { get; set; }
	public int LocaleID { get; set; }
	public string Name { get; set; }
	public SqlPropertyCollection Properties
	{
		
		get
		{
			if (m_PropertiesValues == null)
			{
				m_PropertiesValues = new Dictionary<string, SqlProperty>();
				m_PropertiesValues.Add("Name", new SqlProperty(new SqlPropertyValuesHolder("Name", Name), this));
				m_PropertiesValues.Add("Description", new SqlProperty(new SqlPropertyValuesHolder("Description", Description), this));
				m_PropertiesValues.Add("CodePage", new SqlProperty(new SqlPropertyValuesHolder("CodePage", CodePage), this));
				m_PropertiesValues.Add("LocaleID", new SqlProperty(new SqlPropertyValuesHolder("LocaleID", LocaleID), this));
				m_PropertiesValues.Add("ComparisonStyle", new SqlProperty(new SqlPropertyValuesHolder("ComparisonStyle", ComparisonStyle), this));
			}
			// A new collection object is returned on each read, but every one of them shares the
			// cached dictionary.
			return new SqlPropertyCollection(m_PropertiesValues, this);
		}
	}
	public SQLState State
	{
		get
		{
			// A collation always reports Existing, an empty Urn, and a new, unrelated object as
			// UserData.
			return SQLState.Existing;
		}
	}
	public Urn Urn
	{
		get
		{
			return Urn.Empty;
		}
	}
	public object UserData
	{
		get
		{
			return new object();
		}
	}

	public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
	{
		m_reader = reader;
		m_parentId = parentId;
		if (options.ForceLoad)
		{
			InternalLoad(m_reader, options);
		}
	}

	public override string ToString()
	{
		return Name;
	}

	public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
	{
		WriteStartElement(w, parentId);
		XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
		XmlSerializationHelper.WriteAttributeString(w, "Description", GetValueSafe<string>(() => Description));
		XmlSerializationHelper.WriteAttributeString(w, "CodePage", GetValueSafe<int>(() => CodePage));
		XmlSerializationHelper.WriteAttributeString(w, "LocaleID", GetValueSafe<int>(() => LocaleID));
		XmlSerializationHelper.WriteAttributeString(w, "ComparisonStyle", GetValueSafe<int>(() => ComparisonStyle));
		WriteEndElement(w);
	}

	/// <summary>
	/// Unlike Check, the values are assigned straight into the properties, so a getter that runs
	/// before loading returns the default value, such as null or 0.
	/// </summary>
	protected override bool InternalLoad(SnapReader reader, SnapOptions options)
	{
		if (reader == null)
		{
			return false;
		}
		if (!m_loaded)
		{
			m_loaded = true;
			UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
			Description = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
			CodePage = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CodePage", true);
			LocaleID = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LocaleID", true);
			ComparisonStyle = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ComparisonStyle", true);
		}
		return true;
	}
}
}
