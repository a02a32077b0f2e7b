/*
 * Describes a 2008 thermometer element. BulbOffset, BulbSize and ThermometerStyle are raw strings
 * re-read from the element each time. Style is a StyleType built once over the Style child, the
 * first time it is requested.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ThermometerType : XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<StyleType> m_style;

        #endregion



        #region Public Properties

        public string BulbOffset
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BulbOffset"); }
        }

        public string BulbSize
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BulbSize"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ThermometerStyle
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ThermometerStyle"); }
        }

        #endregion



        #region Construction

        public ThermometerType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // This is created in the constructor because GetStyle is an instance method. The
            // StyleType itself is not built until Style is first read, and the same instance is
            // returned for every later read.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #endregion



        #region Private Methods

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        #endregion

    }
}
