using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loads DataProfilingTask objects
	/// </summary>
	internal class DataProfilingTaskLoader : ObjectElementLoader
	{
		/// <summary>
		/// Property names listed here are dropped by IsEnabledProperty, so they never reach the
		/// element tree; matching is exact and case-sensitive.
		/// </summary>
		private static readonly string[] hiddenProperties = new string[]{"ProfileInputXml"};

		/// <summary>
		/// Initializes this instance
		/// </summary>
		/// <param name="version">SSIS version</param>
		public DataProfilingTaskLoader(SsisVersion version)
			: base(version)
		{
		}

		/// <summary>
		/// Whether a property is enabled
		/// </summary>
		/// <param name="obj">An object that possesses the property</param>
		/// <param name="propertyName">The name of the property</param>
		/// <param name="elementTypeName">Parent element type name</param>
		/// <param name="collectionKeys">A collection of keys of the parent collection</param>
		/// <returns>True if the property is enabled;otherwise false</returns>
		internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
		{
			// A property is enabled only when the base loader enables it and it is not in
			// hiddenProperties, so this list can only narrow, never widen, the base set.
			return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
		}

		/// <summary>
		/// Gets the type of the represented object
		/// </summary>
		/// <returns>The type of the represented object</returns>
		public override Type GetObjectType()
		{
			return SsisLibraryManager.GetInstance(Version).DataProfilingTaskType;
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
				case "ProfileRequests":
					// The base pass may already have stored ProfileRequests as a plain property;
					// removing it first keeps the same name from existing both as a property and
					// as a child collection.
					element.Properties.Remove(propertyName);
					ElementCollection collection = new ElementCollection(collectionKeys, Version);
					element.Elements[propertyName] = collection;
					// The value is cast straight to IEnumerable, so a null or non-enumerable value
					// throws here rather than being skipped.
					foreach (object requestObj in (IEnumerable) value)
					{
						// Each request is converted generically first and then re-wrapped, because
						// the generic element has no Name that collection keys could match on.
						Element profileRequestElement = Engine.ObjectToElement(requestObj, 0, collection.KeyNames);
						object requestId = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ProfileRequestType, requestObj, "RequestID");
						NamedElement newElement = new NamedElement(Version);
						// Name is set from RequestID so requests are keyed by their ID; it is
						// added before the copied properties, so a copied property also called
						// Name makes Properties.Add fail on the duplicate key.
						newElement.Properties.Add("Name", new Property("Name", TypeCode.String, requestId));
						foreach (string propName in profileRequestElement.Properties.Keys)
						{
							newElement.Properties.Add(propName, profileRequestElement.Properties[propName]);
						}
						foreach (string elemName in profileRequestElement.Elements.Keys)
						{
							// Child elements are shared with profileRequestElement rather than
							// copied; that element is discarded after this loop.
							newElement.Elements.Add(elemName, profileRequestElement.Elements[elemName]);
						}
						collection.Add(newElement);
					}
					break;
				default:
					base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
					break;
			}
		}

	}
}
