using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Shared.DiagnosticTools;
using SelsaRen.Common.Shared.Extensions;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Gets the PartitionFunctionParameterCollection
	/// </summary>
	public class PartitionFunctionParameterCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PartitionFunctionParameterCollection, Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter, PartitionFunctionParameter>, ISqlObjectCollection, ISqlObjectCollection<PartitionFunctionParameter>, IEnumerable, IEnumerable<PartitionFunctionParameter>
	{
		/// <summary>
		/// Inits PartitionFunctionParameterCollection object
		/// </summary>
		/// <remarks>
		/// This is internal so no one accidentally creates this object.
		/// </remarks>
		/// <param name="OriginalCollection"></param>
		internal PartitionFunctionParameterCollection(Microsoft.SqlServer.Management.Smo.PartitionFunctionParameterCollection OriginalCollection, SqlObjectBase Parent)
			: base(OriginalCollection, Parent)
		{
		}

		/// <summary>
		/// Inits PartitionFunctionParameterCollection object
		/// </summary>
		public PartitionFunctionParameterCollection()
			: base()
		{
		} //PartitionFunctionParameterCollection

		#region IEnumerable Members

		/// <summary>
		/// The non-generic enumerator forwards to the typed one, so both walk the same
		/// snapshot-then-live sequence.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		} //IEnumerable.GetEnumerator

		public new IEnumerator<PartitionFunctionParameter> GetEnumerator()
		{
			// A non-null reader means snapshot mode. Snapshot items are yielded first.
			if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				foreach (PartitionFunctionParameter item in m_snapCollection)
				{
					yield return item;
				}

			// With no live SMO collection there is nothing more to yield. Unlike the sibling
			// collections, there is no Count check, so the live items are walked directly.
			if (this.OriginalCollection == null)
				yield break;

			foreach (Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter item in this.OriginalCollection)
			{
				// Each SMO item is wrapped in this library's type before it is handed out.
				yield return this.GetDestinationObject(item);
			}
		} //GetEnumerator

		#endregion

		/// <summary>
		/// Checks if PartitionFunctionParameter exists in the collection with specified name.
		/// </summary>
		/// <param name="Name">The name of the requested object</param>
		/// <returns>True if PartitionFunctionParameter exists</returns>
		public bool Contains(string Name)
		{
			// In snapshot mode the match is an exact, case-sensitive string comparison on Name.
			// Otherwise the live collection answers.
			if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.Any(X => X.Name == Name);

			return GetProperty(X => X.Contains(Name));
		}

		/// <summary>
		/// Returns the number of PartitionFunctionParameters in collection.
		/// </summary>
		public new int Count
		{
			get
			{
				// InternalLoad returns true whenever a reader is set, so the snapshot count wins
				// over the live one.
				if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return m_snapCollection.Count;

				return GetProperty(x => x.Count);
			}
		} //Count

		/// <summary>
		/// Returns always "PartitionFunctionParameters".
		/// </summary>
		public string Name
		{
			get { return "PartitionFunctionParameters"; }
		} //Name

		/// <summary>
		/// Refreshes current collection
		/// </summary>
		/// <returns>True if there was refresh</returns>
		public bool Refresh()
		{
			return RefreshCollection();
		} //Refresh


		/// <summary>
		/// Returns PartitionFunctionParameter with specified name from collection
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public PartitionFunctionParameter this[string Name]
		{
			get
			{
				// In snapshot mode this returns the first exact Name match, or null when there is
				// none.
				if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return this.m_snapCollection.FirstOrDefault(x => x.Name == Name);

				// The live lookup walks every parameter and compares Name with ==, skipping null
				// entries. It returns the first match, or null when nothing matches or there is no
				// live collection.
				if (this.OriginalCollection != null)
					foreach(Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter item in this.OriginalCollection)
						if(item != null && item.Name == Name)
							return new PartitionFunctionParameter(item, this.Parent);

				return null;
			}
		} //this

		/// <summary>
		/// Returns PartitionFunctionParameter at specified index from collection
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public PartitionFunctionParameter this[int Index]
		{
			get
			{
				// In snapshot mode Index is applied directly to the snapshot list. It is not
				// range-checked here.
				if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return this.m_snapCollection[Index];

				var interimObject = GetProperty(x => x[Index]);

				// A fresh wrapper is built on every call, so two lookups give different instances.
				if (interimObject != null)
					return new PartitionFunctionParameter(interimObject, this.Parent);
				else
					return null;
			}
		} //this

		/// <summary>
		/// Inits PartitionFunctionParameterCollection object from XML
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="options"></param>
		/// <param name="parentId"></param>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			// Only the reader and parent id are stored. The actual read is deferred to the first
			// access unless ForceLoad is set.
			this.m_reader = reader;
			this.m_parentId = parentId;

			if (options.ForceLoad)
				this.InternalLoad(this.m_reader, options);
		} //FromXml

		/// <summary>
		/// Serializes the PartitionFunctionParameterCollection to the xml
		/// </summary>
		/// <param name="w"></param>
		/// <param name="parentId"></param>
		/// <param name="options"></param>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The collection's own element holds only State and UserData. It is closed before the
			// children are written.
			this.WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
			this.WriteEndElement(w);

			// Urn, Properties and the items are written after the element and point back to it
			// through UniqId rather than by nesting.
			this.Urn?.ToXml(w, this.UniqId, options);

			this.Properties?.ToXml(w, this.UniqId, options);

			try
			{
				foreach (PartitionFunctionParameter i in this)
				{
					i?.ToXml(w, this.UniqId, options);
				}
			}
			catch (Exception e)
			{ ExceptionHandler.Handle(e, this); }
		} //ToXml

		/// <summary>
		/// Inits structures using reader
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
				return false;

			// m_loaded is set before reading, so a nested call made during the load returns true
			// without reloading. Because it is set first, a load that fails partway is never
			// retried.
			if (!this.m_loaded)
			{
				this.m_loaded = true;

				// UniqId is read first because the later entries are attached under this object's
				// id.
				this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

				// Each "Item" entry becomes a parameter created with a null SMO object and the
				// shared parent.
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", this.m_snapCollection, () => new PartitionFunctionParameter(null, this.Parent));
			}

			return true;
		} //InternalLoad
	} //PartitionFunctionParameterCollection	
} //SelsaRen.Common.ServerLoader
