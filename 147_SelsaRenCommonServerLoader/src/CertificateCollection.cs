/*
 * Exposes a set of SQL Server certificates that come either from a live SMO CertificateCollection
 * or from a snapshot read back from XML. Each member first calls InternalLoad. When FromXml has
 * supplied a SnapReader, the snapshot is loaded once into m_snapCollection and answers come from
 * that list. Otherwise members fall back to the wrapped SMO collection. ToXml writes the
 * collection and then every certificate it enumerates.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class CertificateCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.CertificateCollection, Microsoft.SqlServer.Management.Smo.Certificate, Certificate>, ISqlObjectCollection, ISqlObjectCollection<Certificate>, IEnumerable, IEnumerable<Certificate>
	{
		internal CertificateCollection(Microsoft.SqlServer.Management.Smo.CertificateCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
		{
		}

		public CertificateCollection()
		{
		}

		#region IEnumerator<Certificate> 

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Snapshot items are yielded first when a reader is present, then the wrapped SMO items
		/// when OriginalCollection is set; if both are set, the sequence contains both.
		/// </summary>
		public new IEnumerator<Certificate> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (var c in m_snapCollection)
				{
					yield return c;
				}
			}

			if (!(OriginalCollection is null))
			{
				// Stops before iterating OriginalCollection when Count reports zero.
				if (Count == 0)
					yield break;

                foreach (var item in OriginalCollection)
                {
					var c = item as Microsoft.SqlServer.Management.Smo.Certificate;
					yield return GetDestinationObject(c);
				}
			}
		}

		#endregion

		public bool Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// The snapshot lookup compares names with ==, which is an ordinal, case-sensitive
				// match.
				return m_snapCollection.Any((X) =>
				{
					return X.Name == Name;
				});
			}

			return GetProperty((X) =>
			{
				return X.Contains(Name);
			});
		}

		public int Count
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.Count;
				}

				return GetProperty((x) =>
				{
					return x.Count;
				});
			}
		}

		public string Name
		{
			get
			{
				return "Certificates";
			}
		}

		public bool Refresh()
		{
			return RefreshCollection();
		}

		public Certificate this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.FirstOrDefault((x) =>
					{
						return x.Name == Name;
					});
				}

				var _prop = GetProperty((x) =>
				{
					return x[Name];
				});

				// A new Certificate wrapper is built on every call, so two reads of the same name
				// return distinct objects; a null SMO result gives null.
				return _prop is null ? null : new Certificate(_prop, Parent);
			}
		}

		public Certificate this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection[Index];
				}

				var _prop = GetProperty((x) =>
				{
					return x[Index];
				});

				return _prop is null ? null : new Certificate(_prop, Parent);
			}
		}

		#region XML Serialization & Deserialization 

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			// Only the reader and parent id are recorded here; the snapshot is read immediately
			// when ForceLoad is set, otherwise on the first member access.
			m_reader = reader;
			m_parentId = parentId;

			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// Urn, Properties and items are written after WriteEndElement, each receiving this
			// collection's UniqId as its parentId.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			// An exception during enumeration goes to ExceptionHandler, so items already written
			// remain and later ones are dropped.
			try
			{
				foreach (var item in this)
				{
					item?.ToXml(w, UniqId, options);
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.Handle(e, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader is null)
				return false;

			if (!m_loaded)
			{
				// The flag is set before any reading, so the load runs at most once even if a
				// later step throws.
				m_loaded = true;


				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);


				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				XmlSerializationHelper.GetCollectionCached<Certificate>(reader, this, options, "Item", m_snapCollection, () => new Certificate(null, Parent));
			}

			return true;
		}

		#endregion
	}
}
