/*
 * Wraps one action element of a 2005 report definition and exposes its children. BookmarkLink,
 * Hyperlink and Label come back as raw strings, read from the element again on each access.
 * Drillthrough is built once, on first access, as a DrillthroughType over its child element, and
 * that same object is reused afterwards.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class ActionType : XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<DrillthroughType> m_drillthrough;

        #endregion



        #region Public Properties

        public string BookmarkLink
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BookmarkLink"); }
        }

        public DrillthroughType Drillthrough
        {
            get { return m_drillthrough.Value; }
        }

        public string Hyperlink
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Hyperlink"); }
        }

        public string Label
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Label"); }
        }

        #endregion



        #region Construction

        public ActionType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // This is assigned in the constructor because a field initializer cannot call the
            // instance method GetDrillthrough. With the default Lazy mode, the factory runs at
            // most once, even when reads happen at the same time.
            m_drillthrough = new Lazy<DrillthroughType>(GetDrillthrough);
        }

        #endregion



        #region Private Methods

        private DrillthroughType GetDrillthrough()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Drillthrough");
            return new DrillthroughType(Context, Host, element);
        }

        #endregion

    }
}
