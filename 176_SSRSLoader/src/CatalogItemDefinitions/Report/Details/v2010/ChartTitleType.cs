/*
 * Exposes a chart title's settings. Caption, docking, position, orientation, visibility and
 * tool-tip values are raw element text re-read on every access, and Name comes from an attribute.
 * ActionInfo, ChartElementPosition and Style are each wrapped once, on first read, through their
 * own Lazy. Each wrapper is built by a Get method from the matching child element and shares this
 * title's Context and Host.
 */
#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    ///     <Title>
    ///     <ActionInfo>
    ///     <Actions>
    ///     <Action>
    ///     <DrillthroughReport>
    ///     <DrillthroughReportName>SalesByEmployeeDetail</DrillthroughReportName>
    ///     </DrillthroughReport>
    ///     </Action>
    ///     </Actions>
    ///     </ActionInfo>
    ///     <Caption>
    ///     Sales Amount by Employee
    ///     </Caption>
    ///     <ChartElementPosition>
    ///     <BottomPercentage>2.70386744911956</BottomPercentage>
    ///     <LeftPercentage>11.6666679796311</LeftPercentage>
    ///     <RightPercentage>88.3333320203689</RightPercentage>
    ///     <TopPercentage>0.893984000349222</TopPercentage>
    ///     </ChartElementPosition>
    ///     <DockOffset>0</DockOffset>
    ///     <DockOutsideChartArea>false</DockOutsideChartArea>
    ///     <DockToChartArea>MainPlotArea</DockToChartArea>
    ///     <Style>
    ///     <Color>Orange</Color>
    ///     </Style>
    ///     <ToolTip>
    ///     Big Tool Tip
    ///     </ToolTip>
    ///     </Title>
    /// </summary>
    public class ChartTitleType : XmlDefinitionBase
    {
        public ChartTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The three Lazy fields are independent, so their order here does not matter. Nothing
            // is built until the matching property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        /// <summary>
        /// Properties
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Caption));

        /// <summary>
        /// The percentages in the example are read by ChartElementPositionType, not here.
        /// </summary>
        public ChartElementPositionType ChartElementPosition => m_chartElementPosition.Value;

        public string DockOffset => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DockOffset));

        /// <summary>
        /// Returns "true" or "false" as text, e.g. "false" in the example.
        /// </summary>
        public string DockOutsideChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DockOutsideChartArea));

        /// <summary>
        /// Returns an area name such as "MainPlotArea", the same value the ChartSeriesType examples
        /// use for ChartAreaName. This class does not resolve the name to an area object.
        /// </summary>
        public string DockToChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DockToChartArea));

        /// <summary>
        /// Raw text. Nothing here converts it to bool or decides visibility from it.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Hidden));
        
        /// <summary>
        /// Reads an unqualified Name attribute. If the attribute is absent, Attribute returns null
        /// and accessing Value throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute(nameof(Name)).Value;

        /// <summary>
        /// Returns raw text, read from the "Position" element named through nameof.
        /// </summary>
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Position));

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextOrientation));

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ToolTip));

        /// <summary>
        /// Methods
        /// </summary>
        /// <returns></returns>
        private ActionInfoType GetActionInfo()
        {
            // The element name "ActionInfo" comes from nameof, and the example shows a
            // drillthrough action inside it.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, element);
        }


        /// <summary>
        /// Methods
        /// </summary>
        /// <returns></returns>
        private ChartElementPositionType GetChartElementPosition()
        {
            // The element name "ChartElementPosition" comes from nameof, so renaming the property
            // changes the lookup.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartElementPosition));
            return new ChartElementPositionType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            // The element name "Style" comes from nameof. The Color value in the example is read
            // by StyleType.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// These fields are readonly, assigned only in the constructor, and each is bound to its
        /// Get method.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        private readonly Lazy<StyleType> m_style;
    }
}
