using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Manage.Agent.Classes
{
	public partial class DiscoveryManager
	{
		/// <summary>
		/// The snapshot object types of a checked filter node: the type whose name is the node's name without spaces
		/// (singular or plural, any case); null when no type has that name.
		/// </summary>
		private static SnapObjectType[] GetSnapObjectType(string nodeName)
		{
			string name = (nodeName ?? string.Empty).Replace(" ", string.Empty);

			foreach (SnapObjectType type in Enum.GetValues(typeof(SnapObjectType)))
			{
				string typeName = type.ToString();
				if (string.Equals(typeName, name, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(typeName + "S", name, StringComparison.OrdinalIgnoreCase) ||
					(name.EndsWith("ies", StringComparison.OrdinalIgnoreCase) && typeName.EndsWith("Y") && string.Equals(typeName.Substring(0, typeName.Length - 1) + "IES", name, StringComparison.OrdinalIgnoreCase)))
				{
					return new[] { type };
				}
			}

			return null;
		}
	}
}
