/*
 * Reads three-dimensional view settings such as rotation, inclination, perspective, depth ratio
 * and shading straight from the given XElement. The class holds no child wrappers and no cached
 * state, so every property is a fresh lookup of a namespaced child element that returns its raw
 * text.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartThreeDPropertiesType : XmlDefinitionBase
    {
    /// <summary>
    /// There is nothing to set up beyond the base class, since this type has no nested definition
    /// types.
    /// </summary>
    public ChartThreeDPropertiesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        }

    /// <summary>
    /// Angles and ratios are not parsed; a value such as Rotation is handed back exactly as written
    /// in the definition.
    /// </summary>
    public string Clustered => Definition.ElementValueRawSafe(DefinitionNamespace + "Clustered");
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
