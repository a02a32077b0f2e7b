using System;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loader responsible for correct handling of ProfileColumnParameter data/property
	/// </summary>
	class ProfileColumnParameterLoader : ObjectElementLoader
	{
		public ProfileColumnParameterLoader(SsisVersion version)
			: base(version)
		{
		}

		public override Type GetObjectType()
		{
			return SsisLibraryManager.GetInstance(Version).ColumnParameterType;
		}

		internal override bool IsEnabledProperty(Object obj, String propertyName,
			String elementTypeName, String[] collectionKeys)
		{
			// A property stays visible only if the base loader enables it and it is not in the
			// hidden list below.
			return base.IsEnabledProperty(obj, propertyName,
				elementTypeName, collectionKeys) &&
				Array.IndexOf(hiddenProperties, propertyName) < 0;
		}

		// Only one property exists in the current set of properties that needs to hide - that one is 'WildCard'
		private static readonly string[] hiddenProperties = new string[] {
			"WildCard",
		};
	}
}
