/*
 * Wraps one named variable of a 2008 definition: its name comes from an attribute and its value
 * from a child element's raw text.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class VariableType : XmlDefinitionBase
    {

        #region Public Properties

        public string Name
        {
            // The element must carry a Name attribute with no namespace. XElement.Attribute
            // returns null otherwise, and the .Value access then throws NullReferenceException.
            get { return Definition.Attribute("Name").Value; }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }

        #endregion



        #region Construction

        public VariableType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {

        }

        #endregion

    }
}
