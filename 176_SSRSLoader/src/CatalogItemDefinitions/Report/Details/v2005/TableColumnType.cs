/*
 * Wraps a column of a 2005 table: FixedHeader is parsed as a bool and Width is returned raw on
 * each read, while Visibility is wrapped lazily once.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class TableColumnType : XmlDefinitionBase
    {
        private readonly Lazy<VisibilityType> m_visibility;

        public TableColumnType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
        }
        
        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case; false is the default argument
        /// given to ElementValueSafe.
        /// </summary>
        public bool FixedHeader => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(FixedHeader)}", bool.Parse, false);

        public VisibilityType Visibility => m_visibility.Value;

        public string Width => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Width)}");

        /// <summary>
        /// Built once by m_visibility on the first access to Visibility.
        /// </summary>
        private VisibilityType GetVisibility()
        {
            var visibility = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Visibility)}");
            return new VisibilityType(Context, Host, visibility);
        }
    }
}
