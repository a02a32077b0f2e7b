/*
 * Walks the relationship settings in an options node without keeping anything. The one recognised
 * id does nothing and no value is parsed, so a call has no effect beyond reading each child's
 * attributes.
 */
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class OptionsRelationship
    {
        public static void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "RelationshipColumns":
                            break;
                    }
                }
            }
        }
    }
}
