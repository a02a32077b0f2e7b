using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartDataLabelType object on the Reporting server definition document.
    /// </summary>
    public class ChartDataLabelType : XmlDefinitionBase
    {
        /// <summary>
        /// Both child parts are read on first access and cached. Building a data label does not
        /// touch its ActionInfo or Style elements.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Creates a new instance of a ChartDataLabelType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartDataLabelType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Order is irrelevant here. Neither factory runs until its property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        /// <summary>
        /// Navigation for the data label.
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// A System.String value that defines the data label.
        /// </summary>
        public string Label
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        /// <summary>
        /// A System.String value from the ChartDataLabelPosition enumeration that defines the position of the data
        /// label.
        /// </summary>
        public string Position
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        /// <summary>
        /// A System.String value that defines the rotation angle of the data label.
        /// </summary>
        public string Rotation
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Rotation");

        /// <summary>
        /// A Style object that contains style properties for the data label.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// A System.String value that defines the tool tip for the data label.
        /// </summary>
        public string ToolTip
            => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// A System.Boolean value that indicates whether to show the value of the data label.
        /// </summary>
        public string UseValueAsLabel
            => Definition.ElementValueRawSafe(DefinitionNamespace + "UseValueAsLabel");

        /// <summary>
        /// A System.String value that defines whether to show the data label.
        /// </summary>
        public string Visible
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Visible");

        /// <summary>
        /// An absent ActionInfo still produces an ActionInfoType, constructed with a null element.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            // Only a direct child in DefinitionNamespace is matched. An ActionInfo nested deeper
            // is not found.
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// Returns a StyleType even when this label has no Style child.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
