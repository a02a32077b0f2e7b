using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loads ProfileRequest objects
	/// </summary>
	internal class ProfileRequestLoader : ObjectElementLoader
	{
		/// <summary>
		/// Initializes this instance
		/// </summary>
		/// <param name="version">SSIS version</param>
		public ProfileRequestLoader(SsisVersion version)
			: base(version)
		{
		}

		/// <summary>
		/// Gets the type of the represented object
		/// </summary>
		/// <returns>The type of the represented object</returns>
		public override Type GetObjectType()
		{
			return SsisLibraryManager.GetInstance(Version).ProfileRequestType;
		}

		/// <summary>
		/// Adds an element to a parent element
		/// </summary>
		/// <param name="element">A parent element</param>
		/// <param name="propertyName">The name of the element to add</param>
		/// <param name="type">A TypeCode value that specifies the type of the property that is being added to the element</param>
		/// <param name="value">The value of the property</param>
		/// <param name="obj">An object that contains the property</param>
		/// <param name="collectionKeys">A collection of keys of the parent collection</param>
		protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
		{
			switch (propertyName)
			{
				case "Name":
					// Any Name already stored is removed first so the base call adds it afresh
					// instead of failing on a duplicate key.
					element.Properties.Remove(propertyName);
					base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
					break;
				case "KeyColumns":
				case "SubsetColumns":
				case "SupersetColumns":
					// These column lists go through AddObjectListProperty; a value that is not
					// IEnumerable reaches it as null.
					AddObjectListProperty(element, propertyName, value as IEnumerable);
					break;
				case "Table":
				case "SubsetTable":
				case "SupersetTable":
				case "Column":
				case "TagTableName":
					// Table and column references are stored as object-typed properties rather
					// than expanded into full child elements.
					AddObjectTypeProperty(element, propertyName, value, collectionKeys);
					break;
				default:
					base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
					break;
			}
		}

	}
}
