/*
 * Exposes a chart's 3D settings as raw element text, one property per child element. Values are
 * read again on every access. There are no nested wrappers, no caching and no conversion of the
 * numeric or boolean values.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    ///     <ChartThreeDProperties>
    ///     <Clustered>true</Clustered>
    ///     <DepthRatio>0.1</DepthRatio>
    ///     <Enabled>false</Enabled>
    ///     <GapDepth>0</GapDepth>
    ///     <Inclination>30</Inclination>
    ///     <Perspective>0</Perspective>
    ///     <ProjectionMode>Oblique</ProjectionMode>
    ///     <Rotation>30</Rotation>
    ///     <Shading>Simple</Shading>
    ///     <WallThickness>50</WallThickness>
    ///     </ChartThreeDProperties>
    /// </summary>
    public class ChartThreeDPropertiesType : XmlDefinitionBase
    {
        /// <summary>
        /// The constructor adds nothing of its own; all state is held by the base class.
        /// </summary>
        public ChartThreeDPropertiesType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
        }

        public string Clustered => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Clustered));

        /// <summary>
        /// Returns text such as "0.1" unparsed. The element name "DepthRatio" comes from nameof, as
        /// it does for every property in this class.
        /// </summary>
        public string DepthRatio => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DepthRatio));

        /// <summary>
        /// Returns "true" or "false" as text, e.g. "false" in the example; callers parse it
        /// themselves.
        /// </summary>
        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Enabled));

        public string GapDepth => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(GapDepth));

        /// <summary>
        /// Returns raw text such as "30"; the same goes for Rotation.
        /// </summary>
        public string Inclination => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Inclination));

        public string Perspective => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Perspective));

        public string ProjectionMode => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ProjectionMode));

        public string Rotation => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Rotation));

        public string Shading => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Shading));

        public string WallThickness => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(WallThickness));
    }
}
