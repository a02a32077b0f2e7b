/*
 * Holds the value settings of a single chart data point as raw strings. It keeps no state of its
 * own beyond what the base class holds. Every property does a fresh lookup of one child element,
 * and all of them are read the same way with nothing checked.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartDataPointValuesType
        : XmlDefinitionBase
    {
        /// <summary>
        /// Adds nothing to the base constructor, since there are no child objects to prepare.
        /// </summary>
        public ChartDataPointValuesType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Start and End are read independently. Nothing here requires Start to come before End.
        /// </summary>
        public string End
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "End");
            }
        }

        /// <summary>
        /// High and Low are not compared, so a High below Low is passed through as written.
        /// </summary>
        public string High
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "High");
            }
        }

        public string Low
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Low");
            }
        }

        /// <summary>
        /// Mean and Median are separate raw strings and neither is derived from the other values
        /// here.
        /// </summary>
        public string Mean
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Mean");
            }
        }

        public string Median
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Median");
            }
        }

        /// <summary>
        /// Size is returned as text like the rest, so callers parse it if they need a number.
        /// </summary>
        public string Size
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Size");
            }
        }

        public string Start
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Start");
            }
        }

        /// <summary>
        /// X and Y are returned as text: an expression is not evaluated and a number is not parsed.
        /// </summary>
        public string X
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "X");
            }
        }

        public string Y
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Y");
            }
        }
    }
}
