/*
 * Wraps an SFC Urn so its Value, Type and expression skeleton can be read from the live object or
 * from an XML snapshot. FromXml only stores the reader. The first property read calls
 * InternalLoad, and from then on the getters return the snapshot values through
 * XmlSerializationHelper. Without a reader, the getters fall back to the wrapped Urn and return an
 * empty string when it is absent. ToXml writes the three values as attributes of one element that
 * carries a fresh UniqId and the given parent id.
 */
using System;
using System.Xml;
using Sfc = Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
	public class Urn
		: IXmlSerializable
	{
		protected SnapOptions m_snapOptions;
		protected SnapReader m_reader;
		protected int m_parentId;
		protected bool m_loaded;
		internal Urn(Sfc.Urn OriginalObject)
		{
			this.OriginalObject = OriginalObject;
		}
		public Urn() { }
		/// <summary>
		/// Created on first use and shared. It has neither a wrapped Urn nor a reader, so every
		/// getter on it returns an empty string.
		/// </summary>
		public static Urn Empty
		{
			get
			{
				if (m_Empty == null) m_Empty = new Urn();
				return m_Empty;
			}
		}
		static Urn m_Empty;
		public string ExpressionSkeleton
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExpressionSkeleton", true);
				// A missing Urn, XPath expression or skeleton at any step gives an empty string
				// rather than null.
				if (OriginalObject == null || OriginalObject.XPathExpression == null || OriginalObject.XPathExpression.ExpressionSkeleton == null) return "";
				return OriginalObject.XPathExpression.ExpressionSkeleton;
			}
		}

		private Sfc.Urn OriginalObject { get; }

		public string Type
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Type", true);
				if (OriginalObject == null) return "";
				return OriginalObject.Type;
			}
		}
		public string Value
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Value", true);
				if (OriginalObject == null) return "";
				return OriginalObject.Value;
			}
		}
		public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad, loading waits until a getter first calls InternalLoad with the
			// lazy template options.
			if (options.ForceLoad) InternalLoad(m_reader, options);
		}
		public int ParentId { get { return m_parentId; } set { m_parentId = value; } }
		public virtual void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "Value", GetValueSafe(() => Value));
			XmlSerializationHelper.WriteAttributeString(w, "Type", GetValueSafe(() => Type));
			XmlSerializationHelper.WriteAttributeString(w, "ExpressionSkeleton", GetValueSafe(() => ExpressionSkeleton));
			WriteEndElement(w);
		}
		public int UniqId { get; set; }
		/// <summary>
		/// Spaces and dots are removed from the runtime type name, so a derived type changes the
		/// element name; for this class it is Urn.
		/// </summary>
		public virtual string XmlElementName { get { return GetType().Name.Replace(" ", String.Empty).Replace(".", String.Empty); } }
		public int XmlItemIndex { get; set; }

		/// <summary>
		/// Turns a getter's result into its encoded string form, and null stays null.
		/// </summary>
		public string GetValueSafe<PropertyType>(Func<PropertyType> func)
		{
			try
			{
				var value = func();
				if (value == null) return null;
				return XmlSerializationHelper.GetEncodedValue(value);
			}
			catch (Exception ex)
			{
				// On failure a reference or nullable type gives null, while a value type gives its
				// encoded default, for example 0 for int.
				if (default(PropertyType) == null) return null;
				return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
			}
		}

		public override string ToString()
		{
			// Uses the snapshot or live Value, so the shared Empty instance prints as an empty
			// string.
			return Value;
		}

		public virtual void WriteEndElement(System.Xml.XmlWriter w)
		{
			w.WriteEndElement();
		}

		public virtual void WriteStartElement(System.Xml.XmlWriter w, int parentId)
		{
			// A new id is taken on every write and replaces any id loaded from a snapshot; the
			// caller passes this id as the parent of child elements.
			UniqId = XmlSerializationHelper.GetUniId();
			w.WriteStartElement(XmlElementName);
			XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
			XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
		}

		protected virtual bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null) return false;
			if (!m_loaded)
			{
				// Set before the reads, so re-entry during them returns true and later calls skip
				// the reads.
				m_loaded = true;

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				// These values are only fetched here; the getters read them back later through the
				// same helper.
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Value", true); // Sdk.Sfc.Urn.Value
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Type", true); // Sdk.Sfc.Urn.Type
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExpressionSkeleton", true); // Sdk.Sfc.Urn.XPathExpression.ExpressionSkeleton
			}
			return true;
		}
	}
}
