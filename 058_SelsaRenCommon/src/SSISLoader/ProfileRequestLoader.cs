using System;
using System.Collections;
using System.Linq;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loader responsible for correct handling of ProfileRequest data/property
	/// Profile Request is SSIS 2005 Data Profiling Task element 
	/// https://www.mssqltips.com/sqlservertip/2788/ssis-data-profiling-task-and-viewer/
	/// </summary>
	class ProfileRequestLoader : ObjectElementLoader
	{
		public ProfileRequestLoader(SsisVersion version)
			: base(version)
		{
		}

		public override Type GetObjectType()
		{
			return SsisLibraryManager.GetInstance(Version).ProfileRequestType;
		}

		protected override void AddProperty(Element element, string propertyName,
			TypeCode type, Object value, Object obj, String[] collectionKeys)
		{
			switch (propertyName)
			{
				// The existing "Name" entry is removed before it is added again, so the property
				// is held once only.
				case "Name":
					//Properties "Name", and "ConnectionName" are the same property - to avoid
					//duplicates remove existing from the list - since object explorer does show
					//sufficient data for this property to be removed
					element.Properties.Remove(propertyName);
					base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
					break;
				case "KeyColumns":
				case "SubsetColumns":
				case "SupersetColumns":
					// These properties hold column lists, and they are shown as object lists
					// rather than plain values. A value that is not IEnumerable reaches the list
					// as null.
					AddObjectListProperty(element, propertyName, value as IEnumerable);
					break;
				case "Table":
				case "SubsetTable":
				case "SupersetTable":
				case "Column":
				case "TagTableName":
					// These properties are shown as object-typed properties, with the collection
					// keys passed through.
					AddObjectTypeProperty(element, propertyName, value, collectionKeys);
					break;
				default:
					base.AddProperty(element, propertyName, type, value,
						obj, collectionKeys);
					break;
			}
		}
	}
}
