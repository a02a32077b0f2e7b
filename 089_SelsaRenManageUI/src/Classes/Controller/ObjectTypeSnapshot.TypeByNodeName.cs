// Used by QuickActionsController, with the agent's rule for snapshot filters (085's
// DiscoveryManager.GetSnapObjectType): a filter node names the type whose name is the node's name without spaces
// (singular or plural, any case); null when no type has that name.
using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    public partial class ObjectTypeSnapshot
    {
        public static ObjectType[] GetCompObjectType(string nodeName)
        {
            return Match<ObjectType>(nodeName);
        }

        public static SnapObjectType[] GetSnapObjectType(string nodeName)
        {
            return Match<SnapObjectType>(nodeName);
        }

        private static T[] Match<T>(string nodeName)
        {
            string name = (nodeName ?? string.Empty).Replace(" ", string.Empty);

            foreach (T type in Enum.GetValues(typeof(T)))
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
