/*
 * Reads index settings from the child nodes of an options node, but only IndexProperties has an
 * effect: a val of exactly 1 sets Properties, and any other integer clears it.
 */
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class OptionsIndex : PropertiesOptions
    {
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];

                var xmlVal = xa == null ? null : xa.Value;
                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "IndexProperties":
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "IndexColumns":
                            // IndexColumns is recognised yet stores nothing, so its val is never
                            // parsed and cannot throw.
                            break;
                    }
                }
            }
        }
    }
}
