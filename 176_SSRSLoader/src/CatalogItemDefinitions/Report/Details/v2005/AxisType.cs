/*
 * Wraps one axis element of a chart definition and exposes its children as properties. Scalar
 * settings are read from the XML on every access: the true/false children go through bool.Parse
 * and the rest come back as raw strings, so edits to the underlying XElement show up at once. The
 * four nested parts (style, title, major grid lines and minor grid lines) are built lazily by the
 * private Get methods the first time each property is read. They are then cached for the life of
 * this object, and all of them share its Context and Host.
 */
#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class AxisType : XmlDefinitionBase
    {
        private readonly Lazy<MajorGridLinesType> m_majorGridLines;
        private readonly Lazy<MinorGridLinesType> m_minorGridLines;
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<TitleType> m_title;
        /// <summary>
        /// The constructor only registers factories, so no child element is looked up here. Lazy's
        /// default thread-safe mode runs each factory at most once, and if a factory throws, the
        /// exception is cached and rethrown on later reads.
        /// </summary>
        public AxisType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_title = new Lazy<TitleType>(GetTitle);
            m_majorGridLines = new Lazy<MajorGridLinesType>(GetMajorGridLines);
            m_minorGridLines = new Lazy<MinorGridLinesType>(GetMinorGridLines);
        }


        /// <summary>
        /// CrossAt, like Max, Min and the interval and tick mark properties, is returned as raw
        /// text without parsing, so the caller chooses how to interpret it.
        /// </summary>
        public string CrossAt => Definition.ElementValueRawSafe(DefinitionNamespace + "CrossAt");

        /// <summary>
        /// bool.Parse accepts True or False in any letter case with surrounding white space, so "
        /// true " gives true, but "1" or "yes" are not forms it takes; how such text is handled
        /// depends on ElementValueSafe.
        /// </summary>
        public bool Interlaced => Definition.ElementValueSafe(DefinitionNamespace + "Interlaced", bool.Parse);

        public bool LogScale => Definition.ElementValueSafe(DefinitionNamespace + "LogScale", bool.Parse);

        public MajorGridLinesType MajorGridLines => m_majorGridLines.Value;

        public string MajorInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "MajorInterval");

        public string MajorTickMarks => Definition.ElementValueRawSafe(DefinitionNamespace + "MajorTickMarks");

        public bool Margin => Definition.ElementValueSafe(DefinitionNamespace + "Margin", bool.Parse);

        public string Max => Definition.ElementValueRawSafe(DefinitionNamespace + "Max");

        public string Min => Definition.ElementValueRawSafe(DefinitionNamespace + "Min");

        public MinorGridLinesType MinorGridLines => m_minorGridLines.Value;

        public string MinorInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "MinorInterval");

        public string MinorTickMarks => Definition.ElementValueRawSafe(DefinitionNamespace + "MinorTickMarks");

        public bool Reverse => Definition.ElementValueSafe(DefinitionNamespace + "Reverse", bool.Parse);

        public bool Scalar => Definition.ElementValueSafe(DefinitionNamespace + "Scalar", bool.Parse);

        public StyleType Style => m_style.Value;

        public TitleType Title => m_title.Value;

        public bool Visible => Definition.ElementValueSafe(DefinitionNamespace + "Visible", bool.Parse);


        /// <summary>
        /// Whatever ElementSafe returns for MajorGridLines goes unchanged to the wrapper's
        /// constructor, along with this axis's Context and Host; the other three Get methods follow
        /// the same pattern.
        /// </summary>
        private MajorGridLinesType GetMajorGridLines()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MajorGridLines");

            return new MajorGridLinesType(Context, Host, element);
        }

        private MinorGridLinesType GetMinorGridLines()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MinorGridLines");

            return new MinorGridLinesType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }

        private TitleType GetTitle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Title");

            return new TitleType(Context, Host, element);
        }
    }
}
