using System;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loads ProfileColumnParameter objects
	/// </summary>
	internal class ProfileColumnParameterLoader : ObjectElementLoader
	{
		/// <summary>
		/// Names listed here are withheld by IsEnabledProperty below; matching is exact and
		/// case-sensitive.
		/// </summary>
		private static readonly string[] hiddenProperties = new string[]{"WildCard"};

		/// <summary>
		/// Initializes this instance
		/// </summary>
		/// <param name="version">SSIS version</param>
		public ProfileColumnParameterLoader(SsisVersion version)
			: base(version)
		{
		}

		/// <summary>
		/// Gets the type of the represented object
		/// </summary>
		/// <returns>The type of the represented object</returns>
		public override Type GetObjectType()
		{
			return SsisLibraryManager.GetInstance(Version).ColumnParameterType;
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
			// Enabled only if the base loader allows it and the name is not in hiddenProperties.
			return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
		}
	}
}
