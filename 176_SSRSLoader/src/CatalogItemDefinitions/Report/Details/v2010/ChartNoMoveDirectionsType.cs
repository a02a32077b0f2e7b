/*
 * Reads eight direction settings of a chart element, from Up through DownRight, as raw strings
 * taken from namespaced child elements on every access; no value is cached, parsed or combined.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartNoMoveDirectionsType : XmlDefinitionBase
    {
        public ChartNoMoveDirectionsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }

        #region Properties

        /// <summary>
        /// Each direction is a separate child element, so a definition may set some and leave out
        /// others; the getters supply no value of their own for an omitted direction.
        /// </summary>
        public string Down
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Down");
            }
        }

        public string DownLeft
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DownLeft");
            }
        }

        public string DownRight
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DownRight");
            }
        }

        /// <summary>
        /// Left and Right here are directions; they share element names with the position values in
        /// ChartElementPositionType but are read from a different parent element.
        /// </summary>
        public string Left
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Left");
            }
        }

        public string Right
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Right");
            }
        }

        public string Up
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Up");
            }
        }

        public string UpLeft
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "UpLeft");
            }
        }

        public string UpRight
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "UpRight");
            }
        }

        #endregion
    }
}
