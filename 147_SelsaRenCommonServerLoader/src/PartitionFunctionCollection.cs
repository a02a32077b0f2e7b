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
	/// Gets the PartitionFunctionCollection
	/// </summary>
	public class PartitionFunctionCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PartitionFunctionCollection, Microsoft.SqlServer.Management.Smo.PartitionFunction, PartitionFunction>, ISqlObjectCollection, ISqlObjectCollection<PartitionFunction>, IEnumerable, IEnumerable<PartitionFunction>
	{
		/// <summary>
		/// Inits PartitionFunctionCollection object
		/// </summary>
		/// <remarks>
		/// This is internal so no one accidentally creates this object.
		/// </remarks>
		/// <param name="OriginalCollection"></param>
		internal PartitionFunctionCollection(Microsoft.SqlServer.Management.Smo.PartitionFunctionCollection OriginalCollection, SqlObjectBase Parent)
			: base(OriginalCollection, Parent)
		{
		}

		/// <summary>
		/// Inits PartitionFunctionCollection object
		/// </summary>
		public PartitionFunctionCollection()
			: base()
		{
		} //PartitionFunctionCollection

		#region IEnumerable Members

		/// <summary>
		/// The non-generic enumerator forwards to the typed one, so both walk the same
		/// snapshot-then-live sequence.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		} //IEnumerable.GetEnumerator

		public new IEnumerator<PartitionFunction> GetEnumerator()
		{
			// A non-null reader means snapshot mode. Snapshot items are yielded first.
			if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				foreach (PartitionFunction item in m_snapCollection)
				{
					yield return item;
				}

			// With no live SMO collection there is nothing more to yield, which covers objects
			// built only from XML.
			if (this.OriginalCollection == null)
				yield break;

			// Count goes through InternalLoad and GetProperty, so an empty live collection ends
			// here without walking it.
			if (this.Count == 0)
				yield break;

			foreach (Microsoft.SqlServer.Management.Smo.PartitionFunction item in this.OriginalCollection)
			{
				// Each SMO item is wrapped in this library's type before it is handed out.
				yield return this.GetDestinationObject(item);
			}
		} //GetEnumerator

		#endregion

		/// <summary>
		/// Checks if PartitionFunction exists in the collection with specified name.
		/// </summary>
		/// <param name="Name">The name of the requested object</param>
		/// <returns>True if PartitionFunction exists</returns>
		public bool Contains(string Name)
		{
			// In snapshot mode the match is an exact, case-sensitive string comparison on Name.
			// Otherwise the live collection answers.
			if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.Any(X => X.Name == Name);

			return GetProperty(X => X.Contains(Name));
		}

		/// <summary>
		/// Returns the number of PartitionFunctions in collection.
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
		/// Returns always "PartitionFunctions".
		/// </summary>
		public string Name
		{
			get { return "PartitionFunctions"; }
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
		/// Returns PartitionFunction with specified name from collection
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public PartitionFunction this[string Name]
		{
			get
			{
				// In snapshot mode this returns the first exact Name match, or null when there is
				// none.
				if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return this.m_snapCollection.FirstOrDefault(x => x.Name == Name);

				var interimObject = GetProperty(x => x[Name]);

				// A fresh wrapper is built on every call, so two lookups of one name give
				// different instances.
				if (interimObject != null)
					return new PartitionFunction(interimObject, this.Parent);
				else
					return null;
			}
		} //this

		/// <summary>
		/// Returns PartitionFunction at specified index from collection
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public PartitionFunction this[int Index]
		{
			get
			{
				// In snapshot mode Index is applied directly to the snapshot list. It is not
				// range-checked here.
				if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return this.m_snapCollection[Index];

				var interimObject = GetProperty(x => x[Index]);

				if (interimObject != null)
					return new PartitionFunction(interimObject, this.Parent);
				else
					return null;
			}
		} //this

		/// <summary>
		/// Inits PartitionFunctionCollection object from XML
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
		/// Serializes the PartitionFunctionCollection to the xml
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
				foreach (PartitionFunction i in this)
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

				// Each "Item" entry becomes a partition function created with a null SMO object
				// and the shared parent.
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", this.m_snapCollection, () => new PartitionFunction(null, this.Parent));
			}

			return true;
		} //InternalLoad
	} //PartitionFunctionCollection	
} //SelsaRen.Common.ServerLoader
