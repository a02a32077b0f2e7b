/*
 * Exposes a chart's 3D view settings, such as rotation, inclination, perspective and depth, as raw
 * strings read from same-named child elements on every access. Nothing is cached or parsed and
 * there are no nested wrappers, so the constructor only passes its arguments to the base class.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartThreeDPropertiesType : XmlDefinitionBase
    {
        public ChartThreeDPropertiesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Clustered => Definition.ElementValueRawSafe(DefinitionNamespace + "Clustered");

        /// <summary>
        /// Numeric settings such as DepthRatio, GapDepth, Rotation and WallThickness are not
        /// converted here; callers parse them, and an absent element yields whatever
        /// ElementValueRawSafe returns for it.
        /// </summary>
        public string DepthRatio => Definition.ElementValueRawSafe(DefinitionNamespace + "DepthRatio");

        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");

        public string GapDepth => Definition.ElementValueRawSafe(DefinitionNamespace + "GapDepth");

        public string Inclination => Definition.ElementValueRawSafe(DefinitionNamespace + "Inclination");

        public string Perspective => Definition.ElementValueRawSafe(DefinitionNamespace + "Perspective");

        public string ProjectionMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ProjectionMode");

        public string Rotation => Definition.ElementValueRawSafe(DefinitionNamespace + "Rotation");

        public string Shading => Definition.ElementValueRawSafe(DefinitionNamespace + "Shading");

        public string WallThickness => Definition.ElementValueRawSafe(DefinitionNamespace + "WallThickness");
    }
}
